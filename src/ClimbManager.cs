/*
 * Runs the climbing scene as a state machine that Update steps once per frame. PRE_CLIME sets
 * audio levels and builds the floors. REVIVAL_WAIT counts down, takes a life and respawns the
 * player. CLIME reads the game pad and moves the player, and a death leads either back to
 * REVIVAL_WAIT or to the continue window. FloorManager supplies the floor layout, chosen by
 * GameMode from saved floor names, the tower's floor table or the inspector test list. Floor,
 * life, play time and records are read and written through the save data held by Global, and
 * InfoBoard displays them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using DG.Tweening;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ClimbManager : SceneManagerBase
{
    /// <summary>
    /// ChangeState runs the one-time entry work of each state; UpdateByState runs its per-frame
    /// work.
    /// </summary>
    private enum STATE
    {
        ZERO,
        PRE_CLIME,      // クライム準備
        CLIME,          // クライム中
        CONTINUE_OPEN,  // コンティニュー選択肢を表示
        CONTINUE_SELECT,// コンティニュー選択中
        REVIVAL_WAIT,   // 復活待ち
        CLEAR,          // クリア
        MENU,           // メニュー
    }

    /// <summary>
    /// Used only in TEST mode; InitFloorByMode reads entries 0 to 2, so the array needs at least
    /// three ids.
    /// </summary>
    public string[] TEST_FLOOR_ID_LIST;

    /// <summary>
    /// NONE is replaced in Awake by the game mode stored in the save data.
    /// </summary>
    public GameMode GAME_MODE = GameMode.ENDRESS;

    public FloorManager FLOOR_MANAGER;
    public InfoBoard INFO_BOARD;

    public GamePad GAME_PAD;

    public Slime PLAYER;

    public ContinueWindow CONTINUE_WINDOW;
    public ClearWindow   CLEAR_WINDOW;
    public MenuWindow    MENU_WINDOW;

    private STATE mState = STATE.ZERO;
    /// <summary>
    /// Countdown in seconds, lowered each frame by UpdateByState and used by CONTINUE_OPEN and
    /// REVIVAL_WAIT.
    /// </summary>
    private float mWaitTime = 0;

    /// <summary>
    /// Seconds left until the next whole second of play time is added to the save data.
    /// </summary>
    private float mPlayTimeMeasure = 0;

    /// <summary>
    /// On resume, after the base handling, the menu window is opened.
    /// </summary>
    protected override void SubOnResumeAction()
    {
        base.SubOnResumeAction();
        MENU_WINDOW.DoOpen();
    }

    // Use this for initialization
    void Awake()
    {
        // ストーリーモードから入った場合
        if(GAME_MODE == GameMode.NONE)
        {
            GAME_MODE = Global.Instance.GetSaveData().CurrentGameMode;
        }
    }


    // Use this for initialization
    void Start()
    {
        // ストーリーモードから入った場合
        if(GAME_MODE == GameMode.NONE)
        {
            // Repeats the Awake check; GAME_MODE is still NONE here only if the save data itself
            // holds NONE.
            GAME_MODE = Global.Instance.GetSaveData().CurrentGameMode;
        }

        mWaitTime = 0f;
        // Starting at one second means the first play-time tick comes after one second of climbing
        // or revival waiting.
        mPlayTimeMeasure = 1f;

        Application.targetFrameRate = 60;

        INFO_BOARD.UpdatePlayTime(Global.Instance.GetSaveData().CurrentPlayTime);

        // Entering PRE_CLIME sets up audio and floors; the first Update then moves on to
        // REVIVAL_WAIT.
        ChangeState(STATE.PRE_CLIME);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateByState();

        // Escape, which is also the Android back key, leaves for the title without reset, so a
        // dead player loses a life in GoTitle.
        if (Input.GetKey(KeyCode.Escape))
        {
            //フォーカスがあると動かないのあれ
            GoTitle(false);
            return;
        }
    }

    /// <summary>
    /// 次のフロアへ上がる
    /// </summary>
    public void GoNextFloor()
    {
        // Ignored while a rotation runs, so one floor change finishes before the next begins and
        // the floor count is not raised twice.
        if (FLOOR_MANAGER.IsRotating())
        {
            return;
        }

        int newFloor = Global.Instance.GetSaveData().AddCurrentFloor();
        INFO_BOARD.UpdateFloorNo(newFloor);

        // A null name makes FloorManager reserve a random floor that matches the top floor's exit
        // side, which is what ENDRESS uses; TEST passes loop so the existing floors are recycled.
        string newFloorPrefabName = null;
        bool loop = false;

        switch(GAME_MODE)
        {
            case GameMode.ENDRESS:
                break;

            case GameMode.STORY:
                // Three floors are shown, so the floor entering at the top is two above the new
                // current one. Example: moving to floor 5 loads the tower's floor 7, joining
                // floors 5 and 6 that are already shown.
                newFloorPrefabName = FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(Global.Instance.GetSaveData().CurrentTowerId, 
                    newFloor + 2));
                break;

            case GameMode.TEST:
                loop = true;
                break;
        }
        FLOOR_MANAGER.RotateFloor(newFloorPrefabName, loop);

        AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_FLOOR_CLEAR);
    }

    /// <summary>
    /// Moves the floor counter up or down by one. Only STORY mode rebuilds all three floors at
    /// once; other modes only update the counter and the board.
    /// </summary>
    public void DoWarpFloor(bool next)
    {
        if (FLOOR_MANAGER.IsRotating())
        {
            return;
        }

        if (next)
        {
            Global.Instance.GetSaveData().AddCurrentFloor();
        }
        else
        {
            // A result below 1 is clamped back to 1, so warping back from floor 1 keeps floor 1.
            if(Global.Instance.GetSaveData().AddCurrentFloor(-1) < 1)
            {
                Global.Instance.GetSaveData().CurrentFloor = 1;
            }
        }

        int nextFloorNo = Global.Instance.GetSaveData().CurrentFloor;

        INFO_BOARD.UpdateFloorNo(nextFloorNo);

        var currentTowerId = Global.Instance.GetSaveData().CurrentTowerId;

        switch (GAME_MODE)
        {
            case GameMode.STORY:
                {
                    FLOOR_MANAGER.InitFloors(
                        FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(currentTowerId, nextFloorNo)),
                        FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(currentTowerId, nextFloorNo + 1)),
                        FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(currentTowerId, nextFloorNo + 2))
                        );
                }
                break;
        }
    }

    /// <summary>
    /// タイトルに戻る
    /// </summary>
    public void GoTitle(bool reset)
    {
        // リセットフラグ
        if (reset)
        {
            // With reset, the saved mode becomes TITLE and no life is taken, whether or not the
            // player is alive.
            Global.Instance.GetSaveData().CurrentGameMode = GameMode.TITLE;
        }
        else
        {
            // 生きてなければライフを減らす
            if (!PLAYER.IsLive())
            {
                Global.Instance.GetSaveData().AddCurrentLife(-1);
            }
        }
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// クライム中かどうか
    /// </summary>
    public bool IsClimbing()
    {
        return mState == STATE.CLIME;
    }

    /// <summary>
    /// クリア
    /// </summary>
    public void DoClear()
    {
        ChangeState(STATE.CLEAR);
    }

    /// <summary>
    /// コンティニューしてリスタートする
    /// </summary>
    public void DoContinueRestart()
    {
        ChangeState(STATE.PRE_CLIME);
    }

    /// <summary>
    /// 状態切り替え
    /// </summary>
    private void ChangeState(STATE state)
    {
        // The menu window is active only while climbing or waiting to revive, and hidden in every
        // other state.
        MENU_WINDOW.gameObject.SetActive(state==STATE.CLIME || state==STATE.REVIVAL_WAIT);

        mState = state;
        switch (state)
        {
            case STATE.PRE_CLIME:

                // The saved on/off flags choose either the default volume or silence for BGM and
                // SE.
                AudioManager.Instance.SetBgmVolume(Global.Instance.GetSaveData().BgmFlg ? GameConst.DEFAULT_BGM_VOLUME : 0f);
                AudioManager.Instance.SetSeVolume(Global.Instance.GetSaveData().SeFlg ? GameConst.DEFAULT_SE_VOLUME : 0f);

                // Stopping first clears the current BGM, so PlayBgm restarts the climb track even
                // if it was already current.
                AudioManager.Instance.StopBgm();
                AudioManager.Instance.PlayBgm(SoundId.ID.BGM_CLIME);

                // The first argument is true once a story easy record time above zero has been
                // saved.
                INFO_BOARD.UpdateTowerText(Global.Instance.GetSaveData().RecordTimeStoryEasy > 0,
                    Global.Instance.GetSaveData().CurrentGameMode,
                    Global.Instance.GetSaveData().CurrentTowerId);

                INFO_BOARD.UpdateFloorNo(Global.Instance.GetSaveData().CurrentFloor);


                InitFloorByMode();


                INFO_BOARD.UpdateLife(Global.Instance.GetSaveData().CurrentLife, true);
                break;

            case STATE.CLIME:
                break;

            case STATE.CONTINUE_OPEN:
                // Half a second passes before the continue window opens.
                mWaitTime = 0.5f;
                AudioManager.Instance.StopBgm();
                break;

            case STATE.CONTINUE_SELECT:
                AudioManager.Instance.PlayBgm(SoundId.ID.BGM_GAMEOVER);
                bool newRecord = false;

                // On game over, only ENDRESS runs update the record; DoClear updates it for any
                // mode.
                if (Global.Instance.GetSaveData().CurrentGameMode == GameMode.ENDRESS)
                {
                    newRecord = Global.Instance.GetSaveData().UpdateRecord();
                }

                CONTINUE_WINDOW.OpenWindow(newRecord, true);
                // An interstitial loaded at an earlier game over is passed to ShowInterstitial
                // now, subject to its skip count. If none is loaded, one is requested with two
                // skips. Example: the next two game overs with the ad loaded only lower the count,
                // and the third one shows the ad.
                if (AdMobManager.Instance.IsLoadedInterstitial())
                {
                    // その時の状況によってはリザルト表示直後でなない点に注意
                    AdMobManager.Instance.ShowInterstitial();
                }
                else
                {
                    AdMobManager.Instance.LoadInterstitial(2);
                }

                break;

            case STATE.REVIVAL_WAIT:
                // One second of waiting before the player respawns.
                mWaitTime = 1f;
                break;

            case STATE.CLEAR:
                // UpdateRecord's result tells the clear window whether a new record was set.
                CLEAR_WINDOW.OpenWindow(Global.Instance.GetSaveData().UpdateRecord());

                Global.Instance.GetSaveData().CurrentGameMode = GameMode.TITLE;

                // 曲をクリアBGMに切り替え
                AudioManager.Instance.StopBgm();
                AudioManager.Instance.PlayBgm(SoundId.ID.BGM_CLEAR);
                break;
        }
    }

    /// <summary>
    /// 状態に応じて更新
    /// </summary>

    private void UpdateByState()
    {
        // The countdown is no longer lowered once it is at zero or below.
        if (mWaitTime > 0f)
        {
            mWaitTime -= Time.deltaTime;
        }

        switch (mState)
        {
            case STATE.PRE_CLIME:
                // PRE_CLIME lasts one frame, so play always starts through REVIVAL_WAIT, which
                // takes a life and respawns the player.
                ChangeState(STATE.REVIVAL_WAIT);
                break;

            case STATE.CLIME:

                // Pad input is not polled while Time.timeScale is zero.
                if(Time.timeScale > 0f)
                {
                    GAME_PAD.UpdateGamePad();
                }

                UpdatePlayTime();

                PlayerAction();

                if (!PLAYER.IsLive())
                {
                    //表に出すのは６回死んだら
                    Global.Instance.GetSaveData().AddCurrentDeathCount();
                    int life = Global.Instance.GetSaveData().CurrentLife;
                    // The continue window opens only when the remaining life is a multiple of
                    // GameConst.BOTTLE_SIZE; other deaths go straight to respawning. Example, if
                    // the size were 6: a life of 12 opens the window and a life of 11 does not.
                    // The life is only lowered later, in REVIVAL_WAIT.
                    if ((life % GameConst.BOTTLE_SIZE) == 0)
                    {
                        ChangeState(STATE.CONTINUE_OPEN);
                    }
                    else
                    {
                        ChangeState(STATE.REVIVAL_WAIT);
                    }
                }
                break;

            case STATE.CONTINUE_OPEN:
                // 少し待ってからウィンドウが出る
                if(mWaitTime <= 0f)
                {
                    ChangeState(STATE.CONTINUE_SELECT);
                }
                break;

            case STATE.CONTINUE_SELECT:
                // A closed window is taken as a continue: the climb BGM comes back and the player
                // goes on to revive.
                if (!CONTINUE_WINDOW.IsOpen())
                {
                    // プレイ中のBGMに戻す
                    AudioManager.Instance.PlayBgm(SoundId.ID.BGM_CLIME);
                    // 復活
                    ChangeState(STATE.REVIVAL_WAIT);

                    INFO_BOARD.UpdateLife(Global.Instance.GetSaveData().CurrentLife, true);
                }
                break;

            case STATE.REVIVAL_WAIT:
                // 復帰待ちでもゲームプレイ中なのでプレイ時間を更新する
                UpdatePlayTime();
                
                if (mWaitTime <= 0f)
                {
                    // とりあえずマイナスになってもいいことにしておく
                    int newLife = Global.Instance.GetSaveData().AddCurrentLife(-1);
                    // The board shows the lowered life, then the player is placed on the bottom
                    // floor and climbing resumes.
                    INFO_BOARD.UpdateLife(newLife, false);
                    FLOOR_MANAGER.Restart();
                    ChangeState(STATE.CLIME);
                }
                break;


            case STATE.CLEAR:
                break;
        }
    }

    /// <summary>
    /// プレイヤーの更新(操作を取り込む)
    /// </summary>
    private void PlayerAction()
    {
        // 横移動の処理
        if (GAME_PAD.isOn(GamePad.Button.LEFT) && !GAME_PAD.isOn(GamePad.Button.RIGHT))
        {
            // Holding both directions or neither stops walking.
            PLAYER.DoWalk(-1);
        }
        else if (!GAME_PAD.isOn(GamePad.Button.LEFT) && GAME_PAD.isOn(GamePad.Button.RIGHT))
        {
            PLAYER.DoWalk(1);
        }
        else
        {
            PLAYER.DoWalk(0);
        }

        // ジャンプの処理
        if (GAME_PAD.isFirstOn(GamePad.Button.JUMP))
        {
            PLAYER.DoJump();
        }
        else if (GAME_PAD.isFirstOff(GamePad.Button.JUMP))
        {
            PLAYER.DoJumpStop();
        }
    }

    /// <summary>
    /// ゲームモードに応じてフロアの初期状態を設定
    /// </summary>
    private void InitFloorByMode()
    {
        int currentFloorNo = Global.Instance.GetSaveData().CurrentFloor;
        var currentTowerId = Global.Instance.GetSaveData().CurrentTowerId;

        switch (GAME_MODE)
        {
            // ENDRESS rebuilds the three floors named in the save data; null names make
            // FloorManager choose random ones.
            case GameMode.ENDRESS:

                FLOOR_MANAGER.InitFloors(
                    Global.Instance.GetSaveData().CurrentFloorName1,
                    Global.Instance.GetSaveData().CurrentFloorName2,
                    Global.Instance.GetSaveData().CurrentFloorName3);
                break;

            // STORY reads the tower's floor table for the current floor and the two floors above
            // it.
            case GameMode.STORY:
                {
                    FLOOR_MANAGER.InitFloors(
                        FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(currentTowerId, currentFloorNo)),
                        FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(currentTowerId, currentFloorNo + 1)),
                        FloorId.GetFloorPrefabPath(FloorMaster.GetFloorId(currentTowerId, currentFloorNo + 2))
                        );
                }
                break;

            case GameMode.TEST:
                FLOOR_MANAGER.InitFloors(
                    FloorId.GetFloorPrefabPath(TEST_FLOOR_ID_LIST[0]),
                    FloorId.GetFloorPrefabPath(TEST_FLOOR_ID_LIST[1]),
                    FloorId.GetFloorPrefabPath(TEST_FLOOR_ID_LIST[2]));
                break;
        }
    }

    /// <summary>
    /// プレイ時間更新
    /// </summary>
    private void UpdatePlayTime()
    {
        // Adds one second when the accumulated frame time reaches a second. The counter then
        // restarts at exactly one, so any overshoot from a long frame is dropped.
        mPlayTimeMeasure -= Time.deltaTime;

        if(mPlayTimeMeasure <= 0)
        {
            mPlayTimeMeasure = 1f;
            var newPlayTime = Global.Instance.GetSaveData().AddCurrentPlayTime();
            INFO_BOARD.UpdatePlayTime(newPlayTime);
        }
    }
}
