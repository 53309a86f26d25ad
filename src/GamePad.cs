/*
 * Turns touches into on or off states for the pad buttons each time UpdateGamePad runs. Each touch
 * slot records which PAD_BUTTONS entry lies under it, and a button is on when any slot points to
 * it. isFirstOn and isFirstOff clear the edge flag they read, so each press or release is reported
 * once.
 */
using UnityEngine;

public class GamePad : MonoBehaviour
{
    /// <summary>
    /// Values are also indices into PAD_BUTTONS, so the array order must match; NUM is the count.
    /// </summary>
    public enum Button {
        LEFT = 0,
        RIGHT,
        JUMP,
        NUM
    };

    public PadButton[] PAD_BUTTONS;
    /// <summary>
    /// One slot per touch index, -1 meaning no button; touches beyond the fourth are ignored.
    /// </summary>
    private int[] mTouchButtonIndices = new int[] { -1, -1, -1, -1 };

    //------------------------

    public bool isOn(Button btn) {
        return this.PAD_BUTTONS[(int)btn].StateFlag;
    }

    public bool isFirstOn(Button btn) {
        return this.PAD_BUTTONS[(int)btn].CheckFirst(true);
    }

    public bool isFirstOff(Button btn) {
        return this.PAD_BUTTONS[(int)btn].CheckFinish(true);
    }

    public void UpdateGamePad() {
        this.UpdateTouch();
    }

    private void UpdateTouch() {
        // タッチの数だけループする
        for (int i = Input.touchCount; i < mTouchButtonIndices.Length; ++i) {
            this.mTouchButtonIndices[i] = -1;
        }

        for (int i = 0; i < Input.touchCount; ++i) {
            if (i >= this.mTouchButtonIndices.Length) {
                break;
            }

            Touch touch = Input.GetTouch(i);
            Vector2 touch_position = touch.position;

            switch (touch.phase) {
                case TouchPhase.Began:
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    // The slot is reset before the hit test, so a finger that slides off a button
                    // releases it.
                    mTouchButtonIndices[i] = -1;
                    // A button counts only when a collider lies under the point and a downward ray
                    // from there hits a PAD_BUTTONS object.
                    Collider2D collider = Physics2D.OverlapPoint(touch_position);
                    if (collider) {
                        RaycastHit2D hit = Physics2D.Raycast(touch_position, -Vector2.up);
                        if (hit) {
                            for (int j = 0; j < PAD_BUTTONS.Length; ++j) {
                                if (hit.collider.gameObject == PAD_BUTTONS[j].gameObject) {
                                    this.mTouchButtonIndices[i] = j;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    this.mTouchButtonIndices[i] = -1;
                    break;
                default:
                    break;
            }
        }
        // A button stays on while any slot holds its index, so with two fingers on it, it stays on
        // until both leave.
        for (int i = 0; i < PAD_BUTTONS.Length; ++i) {
            bool on_flg = false;
            foreach (int j in this.mTouchButtonIndices) {
                if (i == j) {
                    on_flg = true;
                    break;
                }
            }
            PAD_BUTTONS[i].StateFlag = on_flg;
        }

    }

    private void UpdateKeyboard() {
        // タッチの数だけループする
        for (int i = Input.touchCount; i < mTouchButtonIndices.Length; ++i) {
            this.mTouchButtonIndices[i] = -1;
        }
        this.PAD_BUTTONS[0].StateFlag = Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow);  // LEFT
        this.PAD_BUTTONS[1].StateFlag = Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow); // RIGHT
        this.PAD_BUTTONS[2].StateFlag = Input.GetKey(KeyCode.M) || Input.GetKey(KeyCode.UpArrow);    // JUMP
    }
}
