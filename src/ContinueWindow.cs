/*
 * Shows the game-over dialog and decides what the player can do next. OpenWindow reads the saved
 * life to label or hide the continue button. On a first opening it picks at most one bonus offer.
 * When no life is left it switches the saved mode to TITLE, keeping the real mode in
 * mGameModeCache. DoContinue and DoAd put that mode back. DoAd also grants life, saves, runs the
 * chosen bonus action and reopens the window with first set to false, so no new offer is rolled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ContinueWindow : MonoBehaviour {
    /// <summary>
    /// Which bonus the ad button offers; ZERO means none and leaves the button disabled, and DoAd
    /// switches on it to choose the action.
    /// </summary>
    private enum BONUS_TYPE {
        ZERO = 0,
        AD,
        TWEET,
        REVIEW,
        LAST
    };

    public ClimbManager CLIMB_MANAGER;
    public GameObject			PANEL_BACK;
    public GameObject			OBJ_NEW_RECORD;

    public Text TXT_GAME_OVER;
    public Button BTN_CONTINUE;
    public Button BTN_EXIT;
    public Button BTN_AD;
    public Button BTN_NORMAL_TWEET;

    /// <summary>
    /// Taken by OpenWindow before CurrentGameMode may be overwritten with TITLE; DoContinue and
    /// DoAd restore from it, and DoAd uses it to size the life grant.
    /// </summary>
    private GameMode mGameModeCache; // ゲームモードのキャッシュ
    /// <summary>
    /// OpenWindow resets this to ZERO on every call, so after the reopen inside DoAd it stays ZERO.
    /// </summary>
    private BONUS_TYPE mBonusType = BONUS_TYPE.ZERO;

    // Use this for initialization
    void Start () {
        // Only the fixed labels are set here; the continue and bonus labels depend on save data
        // and are written in OpenWindow.
        bool eng = Global.Instance.IsEnglish();
        this.TXT_GAME_OVER.text = eng ? "GAME OVER" : "ゲームオーバー";
        this.BTN_EXIT.GetComponentInChildren<Text>().text = eng ? "BACK TO TITLE" : "タイトルに戻る";
    }

    //----------------------

    public bool IsOpen() {
        return this.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// newRecord toggles the record banner; first is the only case that picks a bonus offer and may
    /// use up a one-shot bonus flag from save data.
    /// </summary>
    public void OpenWindow(bool newRecord, bool first) {
        bool eng = Global.Instance.IsEnglish();

        this.OBJ_NEW_RECORD.gameObject.SetActive(newRecord);

        int life = Global.Instance.GetSaveData().CurrentLife;
        // Continues are counted in whole bottles, with any partial bottle counting as one: with a
        // BOTTLE_SIZE of 7, life 15 shows 2, life 3 shows 1 and life 0 shows 0.
        int contNum = life / GameConst.BOTTLE_SIZE;
        if (contNum < 1 && life > 0) {
            contNum = 1;
        }
        bool hideCont = false;
        // With no life left, story mode keeps the button as a restart from GetRestartFloor, while
        // other modes hide it.
        if (life > 0) {
            this.BTN_CONTINUE.GetComponentInChildren<Text>().text = eng ? "CONTINUE  (✖" + contNum + ")" : "コンテニュー あと" + contNum + "回";
        } else {
            if (Global.Instance.GetSaveData().CurrentGameMode == GameMode.STORY) {
                this.BTN_CONTINUE.GetComponentInChildren<Text>().text = eng ? "CONTINUE  (✖0)\nRE-START from " + GetRestartFloor() + "F" : "コンテニューできません\n" + GetRestartFloor() + "Fから再スタートする";
            } else {
                hideCont = true;
            }
        }
        this.BTN_CONTINUE.gameObject.SetActive(!hideCont);

        //-------------------

        this.mBonusType = BONUS_TYPE.ZERO;
        if (first) {
            // Offers are tried in this order and the first that applies wins: a loaded ad, then
            // the tweet flag, then the review flag, then the last-chance flag, which also needs
            // life below 1.
            if (UnityAdsManager.Instance.IsLoaded()) {
                this.BTN_AD.GetComponentInChildren<Text>().text = eng ? "VIEW AD\n→ CONTINUE BONUS" : "動画広告を見て\nコンテニュー回数アップ";
                this.mBonusType = BONUS_TYPE.AD;
            } else if (Global.Instance.GetSaveData().CurrentBonusTweet) {
                // Each saved flag is cleared as soon as its offer is shown, so the offer appears
                // once even if the button is never pressed.
                Global.Instance.GetSaveData().CurrentBonusTweet = false;
                this.BTN_AD.GetComponentInChildren<Text>().text = eng ? "TWEET\n→ CONTINUE BONUS" : "ツイートをして\nコンテニュー回数アップ";
                this.mBonusType = BONUS_TYPE.TWEET;
            } else if (Global.Instance.GetSaveData().CurrentBonusReview) {
                Global.Instance.GetSaveData().CurrentBonusReview = false;
                this.BTN_AD.GetComponentInChildren<Text>().text = eng ? "REVIEW\n→ CONTINUE BONUS" : "レビューして(or見て)\nコンテニュー回数アップ";
                this.mBonusType = BONUS_TYPE.REVIEW;
            } else if (Global.Instance.GetSaveData().CurrentBonusLast && life < 1) {
                Global.Instance.GetSaveData().CurrentBonusLast = false;
                this.BTN_AD.GetComponentInChildren<Text>().text = eng ? "LAST CHANCE\n→ CONTINUE BONUS" : "ラストワンチャンス\nコンテニュー回数アップ";
                this.mBonusType = BONUS_TYPE.LAST;
            } else {
                this.BTN_AD.GetComponentInChildren<Text>().text = eng ? "CONTINUE BONUS" : "コンテニュー回数アップ";
                this.mBonusType = BONUS_TYPE.ZERO;
            }
            // With no offer the button stays visible but disabled; the plain share button hides
            // only when the bonus is itself a tweet, so two share buttons never show together.
            this.BTN_AD.interactable = this.mBonusType != BONUS_TYPE.ZERO;
            this.BTN_NORMAL_TWEET.gameObject.SetActive(this.mBonusType != BONUS_TYPE.TWEET);
        }

        //-------------------

        // ゲームモードの調整
        this.mGameModeCache = Global.Instance.GetSaveData().CurrentGameMode;
        // The cache is taken first, so DoContinue or DoAd can undo this TITLE switch.
        if (Global.Instance.GetSaveData().CurrentLife < 1) {
            Global.Instance.GetSaveData().CurrentGameMode = GameMode.TITLE; // コンテニューできないのでTITLEモードにする
        }

        this.gameObject.SetActive(true);
    }

    public void DoButtonTweet() {
        StartCoroutine(Tweet());
    }

    public void CloseWindow() {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// A restart happens here only when life is below 1; with life remaining the press just closes
    /// the window.
    /// </summary>
    public void DoContinue() {
        if (Global.Instance.GetSaveData().CurrentLife < 1) {
            // Restart floor, life and the last-chance flag are written to save data before
            // CLIMB_MANAGER.DoContinueRestart runs.
            Global.Instance.GetSaveData().CurrentFloor = GetRestartFloor();
            Global.Instance.GetSaveData().CurrentLife = 18;
            Global.Instance.GetSaveData().CurrentBonusLast = true; // ラストボーナスを付加する
            if (Global.Instance.GetSaveData().CurrentGameMode == GameMode.TITLE) {
                Global.Instance.GetSaveData().CurrentGameMode = this.mGameModeCache;
            }

            // 動画が見れないときはキャッシュしとく
            if (!UnityAdsManager.Instance.IsLoaded()) {
                // Requests an ad so the AD offer can be chosen at the next game over.
                UnityAdsManager.Instance.LoadAd();
            }

            this.CLIMB_MANAGER.DoContinueRestart();
        }

        this.CloseWindow();
    }

    public void DoExit() {
        // The current floor's prefab path becomes a stage name and then an id; ids of 1000 or more
        // are stored as LastTrainingStageId before the title screen loads.
        int floorId = StageIdMaster.StageName2Id(FloorId.FloorPrefabPath2Name(Global.Instance.GetSaveData().CurrentFloorName1));
        if (floorId >= 1000) {
            Global.Instance.GetSaveData().LastTrainingStageId = floorId;
        }

        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
        this.CLIMB_MANAGER.GoTitle(true);
    }

    public void DoAd() {
        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

        // Disabled at once so the bonus is claimed once per game over; the later OpenWindow call
        // with first false leaves it disabled.
        this.BTN_AD.interactable = false;

        int cont = 1; // 初回ボーナスはコンテニュー回数１回追加
        if (this.mGameModeCache == GameMode.STORY) {
            // Story mode grants a whole bottle, which OpenWindow counts as one more continue;
            // other modes grant 1 life.
            cont = GameConst.BOTTLE_SIZE;
        }
        // コンテニュー回数を付与する
        Global.Instance.GetSaveData().AddCurrentLife(cont);

        if (Global.Instance.GetSaveData().CurrentGameMode == GameMode.TITLE) {
            Global.Instance.GetSaveData().CurrentGameMode = this.mGameModeCache;
        }

        if (this.mBonusType == BONUS_TYPE.AD) {
            if (this.mGameModeCache == GameMode.STORY) {
                // After an ad in story mode, the tweet offer is armed when one GetRand draw is at
                // most 0.6, and the review offer when a separate draw is at most 0.3.
                Global.Instance.GetSaveData().CurrentBonusTweet  = (RandomManager.Instance.GetRand() <= 0.6f);
                Global.Instance.GetSaveData().CurrentBonusReview = (RandomManager.Instance.GetRand() <= 0.3f);
            }
        }

        // The granted life and flags are saved before the ad, share or external page starts.
        Global.Instance.SaveSaveData();

        switch (this.mBonusType) {
        case BONUS_TYPE.ZERO:
            break;
        case BONUS_TYPE.AD:
            UnityAdsManager.Instance.ShowAd();
            break;
        case BONUS_TYPE.TWEET:
            StartCoroutine(Tweet());
            break;
        case BONUS_TYPE.REVIEW:
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.slimeclimbing");
            break;
        case BONUS_TYPE.LAST:
            break;
        default:
            break;
        }

        // Refreshes the continue count without choosing a new bonus, and keeps the record banner
        // as it is.
        OpenWindow(this.OBJ_NEW_RECORD.activeInHierarchy, false);
    }

    private int GetRestartFloor() {
        // Ten floors back, never below 1: floor 25 gives 15, floor 4 gives 1.
        int floor = Global.Instance.GetSaveData().CurrentFloor - 10;
        if (floor < 1) {
            floor = 1;
        }
        return floor;
    }

    private IEnumerator Tweet() {
        // The back panel is hidden for a frame so the capture leaves it out, then SS_WAIT_COUNT
        // frames pass while CaptureScreenshot, which writes at the end of a frame, finishes.
        this.PANEL_BACK.SetActive(false);
        yield return null;

        Application.CaptureScreenshot("sc_ss.png");
        for (int i = 0; i < GameConst.SS_WAIT_COUNT; ++i) {
            yield return null;
        }
        this.PANEL_BACK.SetActive(true);

        int floorId = StageIdMaster.StageName2Id(FloorId.FloorPrefabPath2Name(Global.Instance.GetSaveData().CurrentFloorName1));
        if (floorId >= 1000) {
            Global.Instance.GetSaveData().LastTrainingStageId = floorId;
        }
        bool eng = Global.Instance.IsEnglish();
        string text;
        if (eng) {
            text = floorId >= 1000 ? "Can you break through? [StageID:" + floorId + "] #SlimeClimbing " : "Can you break through? #SlimeClimbing ";
        } else {
            text = floorId >= 1000 ? "苦戦中[StageID:" + floorId + "] #スライムクライム " : "苦戦中 #スライムクライム ";
        }
        // Share is given the file under persistentDataPath, where the relative name passed to
        // CaptureScreenshot is written on mobile platforms.
        SocialConnector.Share(text, "https://goo.gl/example0", Application.persistentDataPath + "/sc_ss.png");
    }
}
