/*
 * Runs once at launch: it turns off fullscreen, reads the language flag, requests the banner ad
 * and loads the title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

using DG.Tweening;

// 余計なコンポーネントつけたくないのでここに書く
public class PreTitleManager : MonoBehaviour
{
    void Start()
    {
        Screen.fullScreen = false;

        // 言語残す
        Global.Instance.IsEnglish();

        AdMobManager.Instance.LoadBanner();
        SceneManager.LoadScene("Title");
    }
}
