/*
 * Pause menu. The OpenFlg property shows or hides PANEL_BACK and sets Time.timeScale to freeze or
 * resume the game, and DoOpen, DoClose and DoToggle all go through it. SaveAndExit and ResetGame
 * restore the time scale, then call ClimbManager.GoTitle with false or true. DoTweet shares a
 * screenshot with the floor's stage id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuWindow : MonoBehaviour {
    public ClimbManager CLIMB_MANAGER; //< クライムマネージャー
    public Button BTN_WARP_PREV = null; //< DEBUG前の床へ飛ぶボタン
    public Button BTN_WARP_NEXT = null; //< DEBUG次の床へ飛ぶボタン
    public GameObject PANEL_BACK = null; //< 背後のパネル
    public Text TEXT_SAVE_EXIT;
    public Text TEXT_RESET_GAME;

    //----------------

    public bool OpenFlg {
        // The open state is the panel's activeInHierarchy rather than a stored flag.
        get {
            return this.PANEL_BACK.activeInHierarchy;
        }
        set {
            // Nothing happens while this object is inactive or when the state would not change, so
            // no sound plays and the time scale is left alone.
            if (gameObject.activeInHierarchy) {
                if (this.PANEL_BACK.activeInHierarchy != value) {
                    this.PANEL_BACK.SetActive(value);
                    Time.timeScale = value ? 0 : 1;

                    AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
                }
            }
        }
    }

    // Use this for initialization
    void Awake() {
        
    }

    // Use this for initialization
    void Start () {
        bool eng = Global.Instance.IsEnglish();
        // Both labels are localized once here, so a language change takes effect only when the
        // menu starts again.
        this.TEXT_SAVE_EXIT.text = eng ? "SAVE & EXIT" : "セーブして中断　";
        this.TEXT_RESET_GAME.text = eng ? "RESET GAME" : "最初からやり直す";

        // デバッグのときだけワープのボタンを表示する
        this.BTN_WARP_PREV.gameObject.SetActive(Global.Instance.IsDebug());
        this.BTN_WARP_NEXT.gameObject.SetActive(Global.Instance.IsDebug());
    }

    public bool IsOpen() {
        return this.OpenFlg;
    }

    public void DoOpen() {
        this.OpenFlg = true;
    }

    public void DoClose() {
        this.OpenFlg = false;
    }

    public void DoToggle() {
        this.OpenFlg = !this.OpenFlg;
    }

    public void SaveAndExit() {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        Time.timeScale = 1; // ポーズを解除
        this.CLIMB_MANAGER.GoTitle(false); // ゲームを中断して終了
    }

    public void ResetGame() {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        Time.timeScale = 1; // ポーズを解除
        this.CLIMB_MANAGER.GoTitle(true); // ゲームを中断リセットして終了
    }

    public void DoTweet() {
        StartCoroutine(Tweet());
    }

    private IEnumerator Tweet() {
        // While the panel is hidden, OpenFlg reads false; yield return null still advances with
        // timeScale at 0, so these waits work while paused.
        this.PANEL_BACK.SetActive(false);
        yield return null;

        Application.CaptureScreenshot("sc_ss.png");
        for (int i = 0; i < GameConst.SS_WAIT_COUNT; ++i) {
            yield return null;
        }
        this.PANEL_BACK.SetActive(true);

        // Ids of 1000 or more are saved as LastTrainingStageId and added to the share text, the
        // same rule ContinueWindow uses.
        int floorId = StageIdMaster.StageName2Id(FloorId.FloorPrefabPath2Name(Global.Instance.GetSaveData().CurrentFloorName1));
        if (floorId >= 1000) {
            Global.Instance.GetSaveData().LastTrainingStageId = floorId;
        }
        bool eng = Global.Instance.IsEnglish();
        string text;
        if (eng) {
            text = floorId >= 1000 ? "Can you break through? [StageID:" + floorId + "] #SlimeClimbing " : "Can you break through? #SlimeClimbing ";
        } else {
            text = floorId >= 1000 ? "挑戦中[StageID:" + floorId + "] #スライムクライム " : "挑戦中 #スライムクライム ";
        }
        SocialConnector.Share(text, "https://goo.gl/example0", Application.persistentDataPath + "/sc_ss.png");
    }
}
