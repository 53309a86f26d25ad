/*
 * A ToggleButton for the music or sound-effect channel. Awake loads IS_ON from the save data
 * before the base Start draws the sprite. Each toggle saves the new value, sets the volume to its
 * default or to zero, and plays a click.
 */
using UnityEngine;

public class VariousToggle : ToggleButton
{
    public enum TYPE
    {
        ZERO,
        BGM,
        SE,
    }

    public TYPE TOGGLE_TYPE;
    
    protected override void ToggleAction(bool value)
    {
        base.ToggleAction(value);
        switch(TOGGLE_TYPE)
        {
        case TYPE.BGM:
            {
                Global.Instance.GetSaveData().BgmFlg = value;
                AudioManager.Instance.SetBgmVolume( value ? GameConst.DEFAULT_BGM_VOLUME : 0.0f );

                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );
            }
            break;
        case TYPE.SE:
            {
                Global.Instance.GetSaveData().SeFlg = value;
                AudioManager.Instance.SetSeVolume( value ? GameConst.DEFAULT_SE_VOLUME : 0.0f );

                AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );
            }
            break;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // This must run in Awake, before Start reads IS_ON. With ZERO, the inspector value is
        // kept.
        switch(TOGGLE_TYPE)
        {
        case TYPE.BGM:
            {
                IS_ON = Global.Instance.GetSaveData().BgmFlg;
            }
            break;

        case TYPE.SE:
            {
                IS_ON = Global.Instance.GetSaveData().SeFlg;
            }
            break;
        }
    }
}
