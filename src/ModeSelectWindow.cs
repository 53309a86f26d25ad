/*
 * Sets the three course buttons from saved records and unlocks them in order. The normal course
 * appears only after an easy best time exists. The endless course appears only after a normal best
 * time exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectWindow : MonoBehaviour {
    public GameObject BTN_STORY_EASY;
    public GameObject BTN_STORY_NORMAL;
    public GameObject BTN_ENDRESS;

    // Use this for initialization
    void Start () {
        bool en = Global.Instance.IsEnglish();

        // A record of 0 or less counts as not yet cleared.
        int recordTimeSE = Global.Instance.GetSaveData().RecordTimeStoryEasy;
        if (en) {
            UpdateText(BTN_STORY_EASY, "EASY COURSE\nBestTime\t" + CreateTime(recordTimeSE));
        } else {
            UpdateText(BTN_STORY_EASY, "ふつうのコース\nベストタイム　" + CreateTime(recordTimeSE));
        }

        int recordTimeSN = Global.Instance.GetSaveData().RecordTimeStoryNormal;
        if (recordTimeSE > 0) {
            BTN_STORY_NORMAL.SetActive(true);
            if (en) {
                UpdateText(BTN_STORY_NORMAL, "NORMAL COURSE\nBestTime\t" + CreateTime(recordTimeSN));
            } else {
                UpdateText(BTN_STORY_NORMAL, "けわしいコース\nベストタイム　" + CreateTime(recordTimeSN));
            }
        } else {
            BTN_STORY_NORMAL.SetActive(false);
        }

        int recordScoreEN = Global.Instance.GetSaveData().RecordScoreEndress;
        if (recordTimeSN > 0) {
            BTN_ENDRESS.SetActive(true);
            if (en) {
                UpdateText(BTN_ENDRESS, "ENDRESS COURSE\nBestScore\t" + CreateScore(recordScoreEN));
            } else {
                UpdateText(BTN_ENDRESS, "むげんのコース\nベストスコア　" + CreateScore(recordScoreEN));
            }
        } else {
            BTN_ENDRESS.SetActive(false);
        }
    }

    private string CreateTime(int sec) {
        // Same layout as InfoBoard.UpdatePlayTime, with --:-- standing for no record.
        if (sec <= 0) {
            return "--:--";
        }

        int h = sec / 60 / 60;
        int m = (sec / 60) % 60;
        int s = sec % 60;
        if (h > 0) {
            return string.Format("{0,2:00}:{1,2:00}:{2,2:00}", h, m, s);

        } else {
            return string.Format("{0,2:00}:{1,2:00}", m, s);
        }
    }

    /// <summary>
    /// The endless record is a floor count, shown with an F suffix: 42 gives 42F.
    /// </summary>
    private string CreateScore(int score) {
        return score + "F";
    }

    private void UpdateText(GameObject target, string str) {
        // Writes to the first Text found on the button or its children.
        Text text = target.GetComponentInChildren<Text>();
        text.text = str;
    }
}
