/*
 * Shows the clear screen with a reply chosen from the saved play time and death count, and shows
 * the record badge only when asked to. Its buttons either return to the title through the climb
 * manager or share a screenshot with a message. Sharing runs as a coroutine so that the capture
 * can finish first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ClearWindow : MonoBehaviour {
	public ClimbManager CLIMB_MANAGER;
	public Text TEXT_SERIF;
	public Text TEXT_GO_TITLE;
	public GameObject OBJ_NEW_RECORD;
	
	void Start () {
		TEXT_GO_TITLE.text = "OK";
	}
	
	public bool IsOpen () {
		return this.gameObject.activeInHierarchy;
	}
	
	public void OpenWindow (bool recordUpdate) {
		bool eng = Global.Instance.IsEnglish ();
		this.gameObject.SetActive (true);
		TEXT_SERIF.text = CreateLuciferSerif (eng, Global.Instance.GetSaveData ().CurrentPlayTime, Global.Instance.GetSaveData ().CurrentDeathCount);
		// The badge is turned off as well as on, so a badge from an earlier opening does not stay
		// visible.
		OBJ_NEW_RECORD.gameObject.SetActive (recordUpdate);
	}
	
	public void CloseWindow () {
		this.gameObject.SetActive (false);
	}

	public void GoTitle () {
		Global.Instance.SetClearBackFlg (true);
		AudioManager.Instance.PlayOneShotSe (SoundId.ID.SE_BUTTON);
		CLIMB_MANAGER.GoTitle (true);
	}

	public void DoTweet () {
		StartCoroutine (Tweet ());
	}

	/// <summary>
	/// The screenshot is written only after the frame ends, so fifteen frames pass before the file
	/// is shared.
	/// </summary>
	IEnumerator Tweet () {
		Application.CaptureScreenshot ("sc_ss.png");

		int i = 0;
		while (i < GameConst.SS_WAIT_COUNT) {
			yield return null;
			++i;
		}

		string message;
		if (Global.Instance.IsEnglish ()) {
			message = "I rescued lucifer. #SlimeClimbing ";
		} else {
			message = "魔王様バンザイ！ #スライムクライム ";
		}
		SocialConnector.Share (message, "https://game-link.example/", Application.persistentDataPath + "/sc_ss.png");
	}
	
	/// <summary>
	/// There are three tiers: six or more deaths, one to five deaths, and otherwise (zero, or a
	/// negative count). For example, three deaths gives the middle reply.
	/// </summary>
	private string CreateLuciferSerif (bool eng, int time, int death) {
		if (death >= 6) {
			if (eng) {
				return string.Format ("Hey slime! Good job!\nYou saved my life.\nDeath count : {0}\nClear time : {1}sec.", death, time);
			} else {
				return string.Format ("ナイスじゃスライム！{0}回も死んだようじゃが、よくぞ辿り着いた！\nそして{1}秒間を1人で耐え抜いたワシは本当にスゴイ存在じゃのう！", death, time);
			}
		} else if (death > 0) {
			if (eng) {
				return string.Format ("You're a quick worker!\nOnly {0} times of misses.\nClear time : {1}sec.", death, time);
			} else {
				return string.Format ("スライムよ、迅速な対応感謝するぞ！\nその最弱ボディで{0}死に抑えるとは。\nわずか{1}秒で到着したその俊敏さも高く評価しておるぞ！", death, time);
			}
		} else {
			if (eng) {
				return string.Format ("It is the best play!\nYou are the strongest slime!\nClear time : {0}sec.", time);
			} else {
				return string.Format ("なんとノーミスで登ってくるとは！\nお前は最強のスライムのようじゃ！\nそしてこの{0}秒間をたった1人で凌いだワシは最強の魔王じゃ！", time);
			}
		}
	}
}
