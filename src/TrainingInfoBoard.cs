/*
 * Writes clear and death counts into their Text fields, each as a label with the number on the
 * next line, e.g. DEATH above 3.
 */
using UnityEngine;

using UnityEngine.UI;

public class TrainingInfoBoard : MonoBehaviour
{
    public Text TEXT_ID;
    public Text TEXT_CLEAR;
    public Text TEXT_DEATH;

    public void UpdateFloorId(int id)
    {
    }

    public void UpdateClearCount(int cnt)
    {
        TEXT_CLEAR.text = "CLEAR\n" + cnt;
    }

    public void UpdateDeathCount(int cnt)
    {
        TEXT_DEATH.text = "DEATH\n" + cnt;
    }
}
