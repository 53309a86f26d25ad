/*
 * Debug scene helpers. Start turns on Global's debug flag, and the public methods load the title,
 * reset the save data, toggle the language or write record values.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class DebugManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Global.Instance.SetDebugFlg(true);
    }

    public void GoTitleScene()
    {
        SceneManager.LoadScene("Title");
    }

    public void ResetSaveDate()
    {
        Global.Instance.GetSaveData().InitData();
    }

    public void SwichLanguage()
    {
        Global.Instance.SetEnglishFlg(!Global.Instance.IsEnglish());
    }

    public void AllClearData()
    {
        // These give nonzero records for both story difficulties and ENDRESS; ClimbManager checks
        // RecordTimeStoryEasy > 0 when it fills the tower text.
        Global.Instance.GetSaveData().RecordTimeStoryEasy = 60 * 60;
        Global.Instance.GetSaveData().RecordTimeStoryNormal = 120 * 60;
        Global.Instance.GetSaveData().RecordScoreEndress = 1;
    }
}
