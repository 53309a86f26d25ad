/*
 * Switches background music or sound effects on and off. Start shows the saved flag for
 * BUTTON_TYPE. ButtonAction flips it, writes it to the save data, sets that channel's volume to
 * its default or to zero, and plays a click. MASK_TEXT is visible only while the channel is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{

    public enum TYPE
    {
        ZERO,
        BGM,
        SE
    }

    public Text MASK_TEXT;
    public TYPE BUTTON_TYPE;

    bool mStateFlg;

    public bool StateFlag
    {
        get{ return mStateFlg; }
        set
        {
            if(mStateFlg != value)
            {
                MASK_TEXT.gameObject.SetActive( !value );
                mStateFlg = value;
            }
        }
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        bool flg = false;
        switch(BUTTON_TYPE)
        {
        case TYPE.BGM: flg = Global.Instance.GetSaveData().BgmFlg; break;
        case TYPE.SE: flg = Global.Instance.GetSaveData().SeFlg; break;
        }
        // Seeding the field with the opposite value makes the setter below see a change and set
        // the mask. With ZERO, flg stays false, so the button shows off.
        mStateFlg = !flg;
        StateFlag = !mStateFlg;
    }

    public void ButtonAction()
    {
        StateFlag = !StateFlag;
        switch(BUTTON_TYPE)
        {
        case TYPE.BGM:
            {
                Global.Instance.GetSaveData().BgmFlg = StateFlag;
                AudioManager.Instance.SetBgmVolume( StateFlag ? GameConst.DEFAULT_BGM_VOLUME : 0.0f );
                AudioManager.Instance.StopBgm();
                AudioManager.Instance.PlayBgm();
            }
            break;
        case TYPE.SE:
            {
                Global.Instance.GetSaveData().SeFlg = StateFlag;
                AudioManager.Instance.SetSeVolume( StateFlag ? GameConst.DEFAULT_SE_VOLUME : 0.0f );
            }
            break;
        }

        AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );
    }
}
