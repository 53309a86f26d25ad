/*
 * Lets the player type a stage number and asks TRAINING_MANAGER to set up that floor, showing the
 * last accepted entry in SAMPLE_TEXT.
 */
using UnityEngine;

using UnityEngine.UI;

public class TrainingMenuPanel : MonoBehaviour
{
    public InputField INPUT_FIELD;
    public Text SAMPLE_TEXT;
    public TrainingManager TRAINING_MANAGER;

	// Use this for initialization
	void Start()
    {
        SAMPLE_TEXT.text = Global.Instance.GetSaveData().LastTrainingStageId.ToString();
    }

    public void DoOk()
    {
        int num = 0;
        // Text that does not parse gives 0, which is still passed on. The field is cleared on
        // success and on failure alike.
        int.TryParse( INPUT_FIELD.text, out num );

        if( TRAINING_MANAGER.InitFloorByStageId( num ) )
        {
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_BUTTON );

            SAMPLE_TEXT.text = INPUT_FIELD.text;
            INPUT_FIELD.text = string.Empty;
        }
        else
        {
            AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_CANCEL );

            INPUT_FIELD.text = string.Empty;
        }
    }
}
