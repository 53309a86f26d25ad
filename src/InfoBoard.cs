/*
 * Writes the HUD texts for course name, floor number, play time and remaining life from values the
 * caller passes; it stores nothing besides the Text references.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoBoard : MonoBehaviour {
    public Text TEXT_TOWER    = null;
    public Text TEXT_FLOOR    = null;
    public Text TEXT_TIME     = null;
    public Text TEXT_LIFE     = null;

    public void UpdateTowerText(bool visible, GameMode mode, TowerId tower) {
        string courseName = CourseNameMaster.GetCourseName(mode, tower);
        // The course line shows only when visible is set and the name is not empty; the floor text
        // then sits at y -57 instead of -54 to make room.
        if (visible && courseName.Length > 0) {
            this.TEXT_TOWER.gameObject.SetActive(true);
            this.TEXT_TOWER.text = courseName;
            Vector2 pos = this.TEXT_FLOOR.gameObject.transform.localPosition;
            pos.y = -57.0f;
            this.TEXT_FLOOR.gameObject.transform.localPosition = pos;
        } else {
            this.TEXT_TOWER.gameObject.SetActive(false);
            Vector2 pos = this.TEXT_FLOOR.gameObject.transform.localPosition;
            pos.y = -54.0f;
            this.TEXT_FLOOR.gameObject.transform.localPosition = pos;
        }
    }

    public void UpdateFloorNo(int no) {
        TEXT_FLOOR.text = no + "F";
    }

    public void UpdatePlayTime(int sec) {
        // Hours appear only when nonzero: 3725 seconds gives 01:02:05 and 125 gives 02:05.
        int h = sec / 60 / 60;
        int m = (sec / 60) % 60;
        int s = sec % 60;
        if (h > 0) {
            TEXT_TIME.text = string.Format("{0,2:00}:{1,2:00}:{2,2:00}", h, m, s);

        } else {
            TEXT_TIME.text = string.Format("{0,2:00}:{1,2:00}", m, s);
        }
    }

    public void UpdateLife(int life, bool zeroIsMax) {
        // Life is shown as the remainder within the current bottle, one dot per unit; a remainder
        // of 0 is blank unless zeroIsMax turns it into a full bottle, and anything above 7 shows
        // ???.
        int cont = (life % GameConst.BOTTLE_SIZE);
        if (cont == 0 && zeroIsMax) {
            cont = GameConst.BOTTLE_SIZE;
        }
        switch (cont) {
            case 0:
                TEXT_LIFE.text = string.Empty;
                break;
            case 1:
                TEXT_LIFE.text = ".";
                break;
            case 2:
                TEXT_LIFE.text = "..";
                break;
            case 3:
                TEXT_LIFE.text = "...";
                break;
            case 4:
                TEXT_LIFE.text = "....";
                break;
            case 5:
                TEXT_LIFE.text = ".....";
                break;
            case 6:
                TEXT_LIFE.text = "......";
                break;
            case 7:
                TEXT_LIFE.text = ".......";
                break;
            default:
                TEXT_LIFE.text = "???";
                break;
        }
    }
}
