/*
 * Runs the training scene as a small state machine: PRE_CLIME starts music and builds floors from
 * the saved stage id, REVIVAL_WAIT waits one second and restarts the player, and CLIME feeds pad
 * input to the player until it dies, counting a clear or a death. Escape returns to the title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrainingManager : SceneManagerBase {

	public TrainingFloorManager TRAINING_FLOOR_MANAGER;
	public TrainingInfoBoard TRAINING_INFO_BOARD;
	public GamePad GAME_PAD;
	
	public Slime PLAYER;

	private STATE mState;
	private float mWaitTime;

	// Clear状況
	private int mClearCnt;
	/// <summary>
	/// Clear and death tallies shown on TRAINING_INFO_BOARD; both reset when a stage is loaded.
	/// </summary>
	private int mDeathCnt;

	private enum STATE {
		ZERO,
		PRE_CLIME,
		CLIME,
		REVIVAL_WAIT,
	}

	public TrainingManager() { }

	protected override void SubOnResumeAction() {
		base.SubOnResumeAction();
	}

	// Use this for initialization
	void Awake () {
	}

	void Start () {
		mWaitTime = 0f;
		mClearCnt = 0;
		mDeathCnt = 0;

		// fps指定
		Application.targetFrameRate = 60;

		ChangeState(STATE.PRE_CLIME);
	}
	
	// Update is called once per frame
	void Update () {
		UpdateByState();

		// EXIT KEY
		if (Input.GetKey(KeyCode.Escape)) {
			GoTitle();
			return;
		}
	}

	public void GoNextFloor() {
	}
	public void GoTitle() {
		AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_BUTTON);
		SceneManager.LoadScene("Title");
	}

	public bool IsClimbing() {
		return (mState == STATE.CLIME);
	}
	public bool InitFloorByStageId(int id) {
		string prefabPath = StageIdMaster.StageId2Name(id);
		// A "L0000" name marks an id with no stage; nothing is changed and false is returned.
		if (prefabPath == "L0000") {
			return false;
		}
		// Stores the id so the title's training button and the next PRE_CLIME reuse it.
		Global.Instance.GetSaveData().LastTrainingStageId = id;
		TRAINING_FLOOR_MANAGER.InitFloors(FloorId.GetFloorPrefabPath(prefabPath));
		mClearCnt = 0;
		TRAINING_INFO_BOARD.UpdateClearCount(mClearCnt);
		mDeathCnt = -1;
		TRAINING_INFO_BOARD.UpdateDeathCount(mDeathCnt);
		return true;
	}

	private void ChangeState(STATE state) {
		this.mState = state;
		switch (state) {
		case STATE.ZERO:
			break;
		case STATE.PRE_CLIME:
			AudioManager.Instance.SetBgmVolume(Global.Instance.GetSaveData().BgmFlg ? GameConst.DEFAULT_BGM_VOLUME : 0f);
			AudioManager.Instance.SetSeVolume(Global.Instance.GetSaveData().SeFlg ? GameConst.DEFAULT_SE_VOLUME : 0f);
			AudioManager.Instance.StopBgm();
			AudioManager.Instance.PlayBgm(SoundId.ID.BGM_CLIME);

			if (!InitFloorByStageId(Global.Instance.GetSaveData().LastTrainingStageId)) {
				// 最初はステージ選択からはじまる
				InitFloorByStageId(2302);
			}
			// Death count ends at 0 here, overriding the -1 set by InitFloorByStageId.
			mDeathCnt = 0;
			TRAINING_INFO_BOARD.UpdateDeathCount(mDeathCnt);
			break;
		case STATE.CLIME:
			break;
		case STATE.REVIVAL_WAIT:
			this.mWaitTime	= 1f;
			break;
		default:
			break;
		}
	}

	private void UpdateByState() {
		if (mWaitTime > 0f) {
			mWaitTime -= Time.deltaTime;
		}

		switch (mState) {
		case STATE.ZERO:
			break;
		case STATE.PRE_CLIME:
			ChangeState(STATE.REVIVAL_WAIT);
			break;
		case STATE.CLIME:
			// Playerの動作チェック
			if (Time.timeScale > 0f) {
				// Pad state is sampled only while time runs, but PlayerAction still acts on the
				// last sampled state.
				GAME_PAD.UpdateGamePad();
			}

			PlayerAction();

			// GameOverが無いので、Deathだけで判定する
			if (!PLAYER.IsLive()) {
				Vector3 pos = PLAYER.transform.localPosition;
				// A death above local y 2.5, the height where TrainingFloorManager kills a landed
				// player, counts as a clear; any lower death counts as a death.
				if (pos.y > 2.5f) {
					// 成功したらClearのカウント
					TRAINING_INFO_BOARD.UpdateClearCount(++mClearCnt);
					AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_FLOOR_CLEAR);
				} else {
					// 失敗したらDeathのカウント
					TRAINING_INFO_BOARD.UpdateDeathCount(++mDeathCnt);
				}
				ChangeState(STATE.REVIVAL_WAIT);
			}
			break;
		case STATE.REVIVAL_WAIT:
			if (this.mWaitTime <= 0f) {
				TRAINING_FLOOR_MANAGER.Restart();
				ChangeState(STATE.CLIME);
			}
			break;
		default:
			break;
		}
	}

	private void PlayerAction() {
		// Exactly one of LEFT or RIGHT walks that way; both or neither stop the player.
		if (GAME_PAD.isOn(GamePad.Button.LEFT) && !GAME_PAD.isOn(GamePad.Button.RIGHT)) {
			// LEFT
			PLAYER.DoWalk(-1);
		} else if (!GAME_PAD.isOn(GamePad.Button.LEFT) && GAME_PAD.isOn(GamePad.Button.RIGHT)) {
			// RIGHT
			PLAYER.DoWalk(1);
		} else {
			// Stop
			PLAYER.DoWalk(0);
		}
		// Jump acts on the press edge and jump stop on the release edge, not while held.
		if (GAME_PAD.isFirstOn(GamePad.Button.JUMP)) {
			// Jump
			PLAYER.DoJump();
		} else if (GAME_PAD.isFirstOff(GamePad.Button.JUMP)) {
			// Jump Stop
			PLAYER.DoJumpStop();
		}
	}

}
