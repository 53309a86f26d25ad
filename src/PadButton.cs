/*
 * Holds one pad button's pressed state and recolours its Image on every change. It latches press
 * and release edges until CheckFirst or CheckFinish reads them with reset set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PadButton : MonoBehaviour {
    public Color ON_COLOR;
    public Color OFF_COLOR;

    private bool mStateFlag = false;
    private bool mFirstFlag = false;
    private bool mFinishFlag = false;

    private Image mImage = null;

    //-----------------------------

    void Awake() {
        this.mImage = GetComponent<Image>();
    }

    // Use this for initialization
    void Start () {
        // Setting the field to true and then assigning false makes the setter run, so the button
        // starts in OFF_COLOR; the release edge this creates is cleared next.
        this.mStateFlag = true;
        this.StateFlag = !this.mStateFlag;
        this.mFinishFlag = false;
    }


    public bool StateFlag {
        get { return this.mStateFlag; }
        set {
            if (this.mStateFlag != value) {
                mImage.color = value ? ON_COLOR : OFF_COLOR;
                // Only a real change sets edges, and each change overwrites both, so a press that
                // follows an unread release drops that release.
                this.mFirstFlag = (this.mStateFlag == false && value == true);
                this.mFinishFlag = (this.mStateFlag == true && value == false);
                this.mStateFlag = value;
            }
        }
    }

    public bool CheckFirst(bool reset) {
        bool flg = mFirstFlag;
        if (reset) {
            this.mFirstFlag = false;
        }
        return flg;
    }

    public bool CheckFinish(bool reset) {
        bool flg = mFinishFlag;
        if (reset) {
            this.mFinishFlag = false;
        }
        return flg;
    }
}
