/*
 * Drives the title scene: Start localizes texts and sets up the training button, audio and mode
 * window from save data, then may show an interstitial ad. Update quits on Escape and swaps
 * TEXT_LUCIFER_SERIF every second. Touch and mode callbacks resume an interrupted run, toggle mode
 * selection, or start a mode by resetting the current game data and loading the "Clime" scene;
 * other buttons load credit, training or debug scenes or share a screenshot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class TitleManager : SceneManagerBase
{
	[SerializeField]
	public Button BTN_DEBUG;
	[SerializeField]
	public Text TEXT_VERSION;
	[SerializeField]
	public Text TEXT_TITLE;
	[SerializeField]
	public Text TEXT_SUB_TITLE;
	[SerializeField]
	public Text TEXT_TOUCH;
	[SerializeField]
	public Text TEXT_MORE_GAMES;
	[SerializeField]
	public Text TEXT_LUCIFER_SERIF;
	[SerializeField]
	public Button BTN_TRAINING;
	[SerializeField]
	public GameObject MODE_SELECT_WINDOW;

	/// <summary>
	/// Index of the last shown line, used so GetLucifersSerif never picks it twice in a row.
	/// </summary>
	private int mLastSerifIndex;
	/// <summary>
	/// Seconds until the next line change; starting at 0 makes the first Update show one at once.
	/// </summary>
	private float mSerifWaitTime;

	public TitleManager(){}

	// Use this for initialization
	void Start () {
		mLastSerifIndex = 0;
		mSerifWaitTime = 0f;

		bool isEng = Global.Instance.IsEnglish();

		BTN_DEBUG.gameObject.SetActive(false);
		TEXT_VERSION.text = GameConst.VERSION_CODE;
		TEXT_TITLE.text = (isEng ? "SLIME CLIMB" : "スライムクライム");
		TEXT_SUB_TITLE.text = (isEng ? "- Climb to help a Lucifer -" : "～登れスライム！魔王様が危ない！～");
		TEXT_TOUCH.text = Global.Instance.GetSaveData().IsAbleContinue() ? "Continue" : "Touch to Start";
		TEXT_MORE_GAMES.text = (isEng ? "MORE\n  GAME'S" : "作者の\n他のゲーム");
		// 練習ボタン設定
		if (Global.Instance.GetSaveData().LastTrainingStageId >= 1000) {
			// Shown only once a training stage id of 1000 or more is saved, labelled with that id.
			BTN_TRAINING.gameObject.SetActive(true);
			BTN_TRAINING.GetComponentInChildren<Text>().text = Global.Instance.GetSaveData().LastTrainingStageId.ToString();
		} else {
			BTN_TRAINING.gameObject.SetActive(false);
		}

		// BackKeyで戻ってきたときの処理
		if (Global.Instance.IsClearBack()) {
			Global.Instance.SetClearBackFlg(false);
			// モード選択の再表示
			MODE_SELECT_WINDOW.SetActive(true);
		}

		// Volumes follow the saved on/off flags: default level when on, 0 when off.
		AudioManager.Instance.SetBgmVolume(Global.Instance.GetSaveData().BgmFlg ? GameConst.DEFAULT_BGM_VOLUME : 0f);
		AudioManager.Instance.SetSeVolume(Global.Instance.GetSaveData().SeFlg ? GameConst.DEFAULT_SE_VOLUME : 0f);
		AudioManager.Instance.StopBgm();
		AudioManager.Instance.PlayBgm(SoundId.ID.BGM_TITLE);

		Global.Instance.SaveSaveData();

		// Sets normal game speed so Time.deltaTime-based timers such as the line countdown
		// advance.
		Time.timeScale = 1f;
		if (AdMobManager.Instance.IsLoadedInterstitial()) {
			AdMobManager.Instance.ShowInterstitial();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
			return;
		}

		mSerifWaitTime -= Time.deltaTime;
		if (mSerifWaitTime <= 0f) {
			mSerifWaitTime = 1f;
			// セリフの変更
			TEXT_LUCIFER_SERIF.text = GetLucifersSerif();
		}
	}

	public void TouchAction() {
		if (Global.Instance.GetSaveData().IsAbleContinue()) {
			// 中断していたデータがあったら例外的に中断したステージへ飛ばす
			PlayContinue();
		} else {
			// まずはどのモードかを選択する
			AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
			// The mode window opens only after the easy story has a recorded clear time; before
			// that, a touch starts the easy story directly, and afterwards touches toggle the
			// window.
			if (Global.Instance.GetSaveData().RecordTimeStoryEasy > 0) {
				MODE_SELECT_WINDOW.SetActive(!MODE_SELECT_WINDOW.activeInHierarchy);
			} else {
				// とっても簡単モードはクリアするまで確認しない
				PlayStoryEasyMode();
			}
		}
	}

	public void PlayContinue() {
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		// Adds one life before reloading the play scene with the interrupted data.
		Global.Instance.GetSaveData().AddCurrentLife(1);
		SceneManager.LoadScene("Clime");
	}

	public void PlayEndressMode() {
		StartGame(GameMode.ENDRESS, TowerId.NORMAL);
	}
	public void PlayStoryEasyMode() {
		StartGame(GameMode.STORY, TowerId.EASY);
	}
	public void PlayStoryNormalMode() {
		StartGame(GameMode.STORY, TowerId.NORMAL);
	}
	public void PlayTestMode() {
		StartGame(GameMode.TEST, TowerId.NORMAL);
	}

	// Set Settings
	public void SoundToggle(bool flg) {
		float volume = (flg ? 0.5f : 0f);
		AudioManager.Instance.SetBgmVolume(volume);
		AudioManager.Instance.SetSeVolume(volume);
	}

	// Go Other
	public void GoDebug() {
		SceneManager.LoadScene("Debug");
	}
	public void GoCredit() {
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		SceneManager.LoadScene("Credit");
	}
	public void GoTraining() {
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		SceneManager.LoadScene("Training");
	}
	public void GoMoreGames() {
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
	}

	public void DoTweet() {
		StartCoroutine(Tweet());
	}
	private IEnumerator Tweet () {
		Application.CaptureScreenshot("sc_ss.png");

		// Waits several frames because the screenshot is written at the end of a frame, so the
		// file must exist before sharing.
		for (int i = 0; i < GameConst.SS_WAIT_COUNT; i++) {
			yield return null;
		}

		string msg;
		if (Global.Instance.IsEnglish()) {
			msg = "Simple jump action. #SlimeClimbing ";
		} else {
			msg = "べたつきジャンプアクション #スライムクライム ";
		}
		SocialConnector.Share(msg, "https://share.example/app", Application.persistentDataPath + "/sc_ss.png");
	}

	// Private Methods
	private void StartGame(GameMode mode, TowerId tower) {
		// Retries loading an ad if none is ready before leaving the title.
		if (!UnityAdsManager.Instance.IsLoaded()) {
			// 万が一ロードできていなかったらここでロードしてみる
			UnityAdsManager.Instance.LoadAd();
		}

		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);

		Global.Instance.GetSaveData().InitCurrentGameData(mode, tower);

		SceneManager.LoadScene("Clime");
	}

	private string GetLucifersSerif() {
		// English gets one fixed line and leaves mLastSerifIndex unchanged.
		if (Global.Instance.IsEnglish()) {
			return "Oh my God";
		}
		int index;
		// Alternates halves so the same line never repeats: after index 3 it picks from 4..17
		// (Range excludes the max), after 12 from 0..11. Starting at 0, index 0 first appears only
		// after an index above 9.
		if (mLastSerifIndex <= 9) {
			index = RandomManager.Instance.GetIntRand(mLastSerifIndex + 1, 18);
		} else {
			index = RandomManager.Instance.GetIntRand(0, mLastSerifIndex);
		}
		mLastSerifIndex = index;
		switch (index) {
		case 0:
			return "レビューお願いしますっ";
		case 1:
			return "勇者来ちゃった";
		case 2:
			return "やべっ";
		case 3:
			return "助けて～";
		case 4:
			return "勝てるかな…";
		case 5:
			return "勇者恐ぇ～";
		case 6:
			return "来ちゃダメー";
		case 7:
			return "胃が痛い";
		case 8:
			return "魔導士おるやん";
		case 9:
			return "いやだなぁ";
		case 10:
			return "帰ってくれー";
		case 11:
			return "無理かな";
		case 12:
			return "あぁもう。。。";
		case 13:
			return "ヤバイ";
		case 14:
			return "ついにこの日が";
		case 15:
			return "勝てる気がしない";
		case 16:
			return "チキショー";
		case 17:
			return "やるしかないのか";
		default:
			return string.Empty;
		}
	}
}
