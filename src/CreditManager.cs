/*
 * Fills the credits text once at scene load, in English or Japanese according to Global's language
 * flag, and returns to the title scene with a button sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;


public class CreditManager : SceneManagerBase
{
    public Text TEXT_MAIN;

    void Awake()
    {
        string text;

        // Both texts use the same layout, with blank lines between the credit entries.
        if (Global.Instance.IsEnglish())
        {
            text = "SE : maoudamashii\nmaoudamashii.jokersounds.com/\n\n\nSE,BGM : Studio B\naudio-b.example/\n\n\nDEVELOP : rallatia\ntwitter.com/rallatia\n";
        }
        else
        {
            text = "効果音：魔王魂様\nmaoudamashii.jokersounds.com/\n\n\n効果音、BGM：スタジオB様\naudio-b.example/\n\n\n作者：rallatia\ntwitter.com/rallatia\n";
        }

        TEXT_MAIN.text = text;
    }

    public void GoTitle()
    {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        SceneManager.LoadScene("Title");
    }
}
