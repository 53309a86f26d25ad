// The rules that the jobs rest on, related cases grouped.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules
{
    /// <summary>
    /// Covers a fresh save, the start of a run, the counters and a full wipe, in that order,
    /// because each step reads the state left by the one before.
    /// </summary>
    [Fact]
    public void SaveData_NewGameCountersAndReset()
    {
        var save = new SaveData();
        // A new save has no run in progress, so continuing is refused, while both sound switches
        // start on.
        Assert.False(save.IsAbleContinue());
        Assert.True(save.BgmFlg && save.SeFlg);

        // Both fields are set before the run starts so the assertions below can show that
        // InitCurrentGameData clears a leftover floor name and bonus flag.
        save.CurrentBonusLast = true;
        save.CurrentFloorName1 = "Floors/L0001";
        save.InitCurrentGameData(GameMode.ENDRESS, TowerId.NORMAL);
        Assert.True(save.IsAbleContinue());
        // Starting lives are one bottle for the first try plus one per allowed continue, which the
        // later tests pin at 24 in total.
        Assert.Equal(GameConst.BOTTLE_SIZE * (GameConst.MAX_CONTINUE_NUM + 1), save.CurrentLife);
        Assert.Equal(1, save.CurrentFloor);
        Assert.Null(save.CurrentFloorName1);
        Assert.False(save.CurrentBonusLast);

        // AddCurrentFloor steps by one by default and returns the new value; a negative step walks
        // back, so the floor goes 1 → 2 → 1.
        Assert.Equal(2, save.AddCurrentFloor());
        Assert.Equal(1, save.AddCurrentFloor(-1));
        // 24 starting lives minus 6 leaves 18, and that new total is returned.
        Assert.Equal(18, save.AddCurrentLife(-6));
        Assert.Equal(1, save.AddCurrentPlayTime());
        save.AddCurrentDeathCount();
        Assert.Equal(1, save.CurrentDeathCount);

        save.RecordScoreEndress = 9;
        save.BgmFlg = false;
        // InitData wipes the records, puts the sound switches back on and drops the run, so it can
        // no longer be continued.
        save.InitData();
        Assert.Equal(0, save.RecordScoreEndress);
        Assert.True(save.BgmFlg);
        Assert.False(save.IsAbleContinue());
    }

    /// <summary>
    /// Story runs keep a best time per tower where lower is better, the endless mode keeps its
    /// highest floor, and test mode records nothing.
    /// </summary>
    [Fact]
    public void SaveData_RecordsKeepTheBestTimeOfEachTowerAndTheHighestFloor()
    {
        var save = new SaveData();
        save.InitCurrentGameData(GameMode.STORY, TowerId.EASY);
        save.CurrentPlayTime = 100;
        // The first clear counts as a record; 120 is slower than 100 and is rejected, while 90
        // beats 100 and replaces it.
        Assert.True(save.UpdateRecord());
        save.CurrentPlayTime = 120;
        Assert.False(save.UpdateRecord());
        save.CurrentPlayTime = 90;
        Assert.True(save.UpdateRecord());
        Assert.Equal(90, save.RecordTimeStoryEasy);

        // The normal tower's record is separate: writing 200 there leaves the easy tower's 90
        // unchanged.
        save.InitCurrentGameData(GameMode.STORY, TowerId.NORMAL);
        save.CurrentPlayTime = 200;
        Assert.True(save.UpdateRecord());
        Assert.Equal(200, save.RecordTimeStoryNormal);
        Assert.Equal(90, save.RecordTimeStoryEasy);

        save.InitCurrentGameData(GameMode.ENDRESS, TowerId.NORMAL);
        save.CurrentFloor = 10;
        Assert.True(save.UpdateRecord());
        // Saving the same floor again is not an improvement, so only a strictly higher floor
        // counts.
        Assert.False(save.UpdateRecord());
        Assert.Equal(10, save.RecordScoreEndress);

        save.InitCurrentGameData(GameMode.TEST, TowerId.NORMAL);
        save.CurrentFloor = 50;
        // Even floor 50 is not stored in test mode.
        Assert.False(save.UpdateRecord());
    }

    [Fact]
    public void FloorId_PathsNamesAndTheRandomFloorsEntrySide()
    {
        // A prefab path is the name under the "Floors/" folder, and FloorPrefabPath2Name strips
        // that prefix again, so the two round-trip.
        Assert.Equal("Floors/R0042", FloorId.GetFloorPrefabPath("R0042"));
        Assert.Equal("R0042", FloorId.FloorPrefabPath2Name(FloorId.GetFloorPrefabPath("R0042")));

        foreach (GateSide side in new[] { GateSide.LEFT, GateSide.RIGHT, GateSide.BOTH })
        {
            // 300 draws per side sample the random pool; each name must be a known stage, since
            // 4375 is what StageName2Id returns for an unknown name.
            string[] names = Enumerable.Range(0, 300).Select(i => FloorId.FloorPrefabPath2Name(FloorId.GetRandomFloorPrefabName(side))).ToArray();
            Assert.All(names, n => Assert.NotEqual(4375, StageIdMaster.StageName2Id(n)));
            string letters = new string(names.Select(n => n[0]).Distinct().OrderBy(c => c).ToArray());
            // The first letter of a name gives its side: LEFT draws only L floors, RIGHT only R
            // floors, and BOTH mixes the two.
            Assert.Equal(side == GateSide.LEFT ? "L" : side == GateSide.RIGHT ? "R" : "LR", letters);
        }
        // Within 3000 draws the highest left floor, L0103, must turn up, so the top of the pool
        // can be reached.
        Assert.Contains("Floors/L0103", Enumerable.Range(0, 3000).Select(i => FloorId.GetRandomFloorPrefabName(GateSide.LEFT)));
    }

    [Fact]
    public void Masters_StageIdsFloorListsAndCourseNames()
    {
        // Ids missing from the table, here 999 and 1234, fall back to L0000, while 2302 maps to
        // the first left floor.
        Assert.Equal("L0000", StageIdMaster.StageId2Name(999));
        Assert.Equal("L0000", StageIdMaster.StageId2Name(1234));
        Assert.Equal("L0001", StageIdMaster.StageId2Name(2302));
        Assert.Equal(4375, StageIdMaster.StageName2Id("nothing"));
        // Every left floor 1–103 and right floor 1–96 must survive name → id → name unchanged, so
        // no two names share an id.
        foreach (string name in Enumerable.Range(1, 103).Select(i => "L" + i.ToString("0000")).Concat(Enumerable.Range(1, 96).Select(i => "R" + i.ToString("0000"))))
        {
            Assert.Equal(name, StageIdMaster.StageId2Name(StageIdMaster.StageName2Id(name)));
        }

        // Floor 1 is L0001 on the easy tower and L0056 on the normal one; floors 99 and 100 are
        // fixed end floors, and floor 101 yields DUMMY.
        Assert.Equal("L0001", FloorMaster.GetFloorId(TowerId.EASY, 1));
        Assert.Equal("L0056", FloorMaster.GetFloorId(TowerId.NORMAL, 1));
        Assert.Equal("Z_EASY", FloorMaster.GetFloorId(TowerId.EASY, 99));
        Assert.Equal("Z_NORMAL", FloorMaster.GetFloorId(TowerId.NORMAL, 99));
        Assert.Equal("Z_END", FloorMaster.GetFloorId(TowerId.NORMAL, 100));
        Assert.Equal("DUMMY", FloorMaster.GetFloorId(TowerId.EASY, 101));
        foreach (TowerId tower in new[] { TowerId.EASY, TowerId.NORMAL })
        {
            // Floors 1–98 of both towers must resolve to stage ids of at least 1000, so none of
            // them gets the unknown-name id.
            Assert.All(Enumerable.Range(1, 98), f => Assert.True(StageIdMaster.StageName2Id(FloorMaster.GetFloorId(tower, f)) >= 1000));
        }

        // Course names follow the global language flag at call time, so the flag is set just
        // before each lookup.
        Global.Instance.SetEnglishFlg(false);
        Assert.Equal("けわしいコース", CourseNameMaster.GetCourseName(GameMode.STORY, TowerId.NORMAL));
        Global.Instance.SetEnglishFlg(true);
        Assert.Equal("EASY COURSE", CourseNameMaster.GetCourseName(GameMode.STORY, TowerId.EASY));
        Assert.Equal("ENDRESS COURSE", CourseNameMaster.GetCourseName(GameMode.ENDRESS, TowerId.EASY));
        // Test mode has no course name and gets an empty string.
        Assert.Equal(string.Empty, CourseNameMaster.GetCourseName(GameMode.TEST, TowerId.NORMAL));
    }

    [Fact]
    public void InfoBoard_TimeLivesAndCourseName()
    {
        // Boot followed by Climb gives a running climb, so the board is in the scene.
        Play.Boot();
        Play.Climb();
        InfoBoard board = Play.Get<InfoBoard>("InfoBoard");

        // Under an hour the time prints as mm:ss; 3725 s is 1 h 2 min 5 s, which switches the
        // format to hh:mm:ss.
        board.UpdatePlayTime(59);
        Assert.Equal("00:59", Play.Text("TEXT_TIME"));
        board.UpdatePlayTime(3725);
        Assert.Equal("01:02:05", Play.Text("TEXT_TIME"));

        // 12 with the flag set shows six dots, 12 without it shows none, and 7 shows one.
        board.UpdateLife(12, true);
        Assert.Equal("......", Play.Text("TEXT_LIFE"));
        board.UpdateLife(12, false);
        Assert.Equal(string.Empty, Play.Text("TEXT_LIFE"));
        board.UpdateLife(7, false);
        Assert.Equal(".", Play.Text("TEXT_LIFE"));

        // With a course name shown, the floor text sits at y = -57; in test mode the tower text
        // object is removed and the floor text moves to -54.
        board.UpdateTowerText(true, GameMode.ENDRESS, TowerId.NORMAL);
        Assert.Equal("ENDRESS COURSE", Play.Text("TEXT_TOWER"));
        Assert.Equal(-57f, board.TEXT_FLOOR.transform.localPosition.y);
        board.UpdateTowerText(true, GameMode.TEST, TowerId.NORMAL);
        Assert.Null(Play.Obj("TEXT_TOWER"));
        Assert.Equal(-54f, board.TEXT_FLOOR.transform.localPosition.y);
    }

    [Fact]
    public void ModeSelectWindow_JapaneseTimesAndScore()
    {
        // 3725 s and 59 s check both time formats on the Japanese buttons, and with no endless
        // score that button reads 0F.
        Play.Boot(s => { s.RecordTimeStoryEasy = 3725; s.RecordTimeStoryNormal = 59; });
        Global.Instance.SetEnglishFlg(false);
        Play.Run("click BTN_TOUCH");

        Assert.Equal("ふつうのコース\nベストタイム　01:02:05", Play.Text("BTN_STORY_EASY_TEXT"));
        Assert.Equal("けわしいコース\nベストタイム　00:59", Play.Text("BTN_STORY_NORMAL_TEXT"));
        Assert.Equal("むげんのコース\nベストスコア　0F", Play.Text("BTN_ENDRESS_TEXT"));
    }

    // A suspended game continued from the title, as after a restart (no video ad ready), to its
    // game over with the given lives left.
    private static void GameOver(GameMode mode, int life, Action<SaveData> setup = null)
    {
        Play.Boot(s =>
        {
            // The run is started before setup is called, so setup can overwrite that run's floor,
            // bonus flags or records.
            s.InitCurrentGameData(mode, TowerId.EASY);
            if (setup != null)
            {
                setup(s);
            }
        });
        // With no video ad ready, the continue window falls back to its bonus branches.
        Play.ResetVideoAds();
        Play.Run("click BTN_TOUCH", "frames 61");
        // Lives are set only after the 61 frames of loading, so the damage below acts on this
        // value.
        Play.Save.CurrentLife = life;
        // One damage contact plus 31 frames brings up the continue window that the callers
        // inspect.
        Play.Run("contact Slime OnTriggerEnter2D DAMAGE", "frames 31");
    }

    [Fact]
    public void ContinueWindow_BonusBranchesWhenNoVideoAdIsReady()
    {
        // With both the tweet and review bonuses open, tweet is offered first, and its flag is
        // already cleared once the window shows it.
        GameOver(GameMode.STORY, 12, s => { s.CurrentBonusTweet = true; s.CurrentBonusReview = true; });
        Assert.Equal("TWEET\n→ CONTINUE BONUS", Play.Text("BTN_AD_TEXT"));
        Assert.Null(Play.Obj("BTN_NORMAL_TWEET"));
        Assert.False(Play.Save.CurrentBonusTweet);
        // Sharing posts the current stage id, 2302 for the first floor, and pays the bonus: 12
        // lives become 18.
        Assert.Contains("share \"Can you break through? [StageID:2302]", Play.Output("click BTN_AD", "frames 16"));
        Assert.Equal(18, Play.Save.CurrentLife);

        // With tweet already used, review is offered next and opens the store page.
        GameOver(GameMode.STORY, 12, s => s.CurrentBonusReview = true);
        Assert.Equal("REVIEW\n→ CONTINUE BONUS", Play.Text("BTN_AD_TEXT"));
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.slimeclimbing", Play.Output("click BTN_AD"));

        // With 6 lives left the last-chance bonus is shown without its prefix and its button
        // cannot be pressed, while the plain tweet button stays.
        GameOver(GameMode.STORY, 6, s => s.CurrentBonusLast = true);
        Assert.Equal("CONTINUE BONUS", Play.Text("BTN_AD_TEXT"));
        Assert.False(Play.Get<Button>("BTN_AD").interactable);
        Assert.NotNull(Play.Obj("BTN_NORMAL_TWEET"));

        // At 0 lives the last chance opens; taking it gives 6 lives, returns the run to story mode
        // and leaves no continues.
        GameOver(GameMode.STORY, 0, s => s.CurrentBonusLast = true);
        Assert.Equal("LAST CHANCE\n→ CONTINUE BONUS", Play.Text("BTN_AD_TEXT"));
        Play.Run("click BTN_AD");
        Assert.Equal(6, Play.Save.CurrentLife);
        Assert.Equal(GameMode.STORY, Play.Save.CurrentGameMode);
        Assert.Equal("CONTINUE  (✖1)", Play.Text("BTN_CONTINUE_TEXT"));
    }

    [Fact]
    public void ContinueWindow_RestartTenFloorsLowerTheEndlessRecordAndExit()
    {
        // With no lives and no bonus the continue restarts ten floors lower, 25 → 15, and the mode
        // stays at TITLE until it is pressed.
        GameOver(GameMode.STORY, 0, s => s.CurrentFloor = 25);
        Assert.Equal("CONTINUE  (✖0)\nRE-START from 15F", Play.Text("BTN_CONTINUE_TEXT"));
        Assert.Equal(GameMode.TITLE, Play.Save.CurrentGameMode);
        Play.Run("click BTN_CONTINUE", "frames 61");
        Assert.Equal("15F", Play.Text("TEXT_FLOOR"));
        // The restart loads floor 15 with its next floors, gives 17 lives and sets the last-chance
        // bonus again.
        Assert.Equal(new[] { "R0014", "L0007", "L0009" }, Play.Floors());
        Assert.Equal(17, Play.Save.CurrentLife);
        Assert.Equal(GameMode.STORY, Play.Save.CurrentGameMode);
        Assert.True(Play.Save.CurrentBonusLast);

        // Ten floors below floor 4 would be under the first floor, so the restart stays at 1F.
        GameOver(GameMode.STORY, 0, s => s.CurrentFloor = 4);
        Assert.EndsWith("RE-START from 1F", Play.Text("BTN_CONTINUE_TEXT"));

        // Endless mode offers no continue; ending on floor 8 over a record of 5 shows NEW_RECORD
        // and stores 8.
        GameOver(GameMode.ENDRESS, 0, s => { s.CurrentFloor = 8; s.RecordScoreEndress = 5; });
        Assert.Null(Play.Obj("BTN_CONTINUE"));
        Assert.NotNull(Play.Obj("NEW_RECORD"));
        Assert.Equal(8, Play.Save.RecordScoreEndress);

        GameOver(GameMode.STORY, 6);
        // Exiting from the window returns to the title and keeps the stage id of the floor just
        // played for training.
        Play.Run("click BTN_EXIT");
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal(2302, Play.Save.LastTrainingStageId);
        Assert.Equal("Touch to Start", Play.Text("TEXT_TOUCH"));
    }

    [Fact]
    public void Slime_ShortHopSpringOnlyWhenFallingFastLandingAndLedges()
    {
        Play.Boot();
        Play.Climb();
        Slime slime = Play.Slime;
        Rigidbody2D body = slime.GetComponent<Rigidbody2D>();

        // A tap released at once is a short hop: upward speed drops to 0, yet the jump state lasts
        // about six frames.
        Play.Run("touch JUMP", "release JUMP");
        Assert.Equal(0f, body.velocity.y);
        Assert.True(slime.IsJumping());
        Play.Frames(6);
        Assert.False(slime.IsJumping());

        // A spring fires only when falling fast enough: at -0.5 nothing changes, at -3 it launches
        // at 14.8, and a jump press in flight keeps that speed.
        Play.Run("velocity Slime 0 -0.5", "contact GroundChecker OnTriggerEnter2D SPRING");
        Assert.Equal(-0.5f, body.velocity.y);
        Play.Run("velocity Slime 0 -3", "contact GroundChecker OnTriggerEnter2D SPRING");
        Assert.Equal(14.8f, body.velocity.y, 3);
        Play.Run("touch JUMP", "release JUMP");
        Assert.Equal(14.8f, body.velocity.y, 3);

        // Touching a block while still rising is not a landing; a landing needs a downward speed,
        // such as -2.
        Play.Run("contact GroundChecker OnTriggerEnter2D BLOCK");
        Assert.True(slime.IsJumping());
        Play.Run("velocity Slime 0 -2", "contact GroundChecker OnTriggerEnter2D BLOCK");
        Assert.False(slime.IsJumping());

        // Six frames after that contact the slime counts as jumping again, and a jump press then
        // plays no jump sound.
        Play.Frames(6);
        Assert.True(slime.IsJumping());
        Assert.DoesNotContain("pp_monster_puyon", Play.Output("touch JUMP"));
    }

    [Fact]
    public void Slime_ClingSlowsTheSlideAndTheWallJumpPushesAway()
    {
        Play.Boot();
        Play.Climb();
        Slime slime = Play.Slime;
        Rigidbody2D body = slime.GetComponent<Rigidbody2D>();

        // Holding toward a wall in the air clings to it: a fall of -1 slows to -0.3 and x stays
        // put.
        Play.Run("touch JUMP", "contact CLING_COL_L OnTriggerEnter2D BLOCK", "touch LEFT");
        float x = slime.transform.position.x;
        Play.Run("velocity Slime 0 -1");
        Assert.Equal(-0.3f, body.velocity.y, 3);
        Assert.Equal(x, slime.transform.position.x);

        // A jump from the cling gives an upward speed between 5.3 and 5.5.
        Play.Run("release", "touch LEFT", "touch JUMP");
        Assert.InRange(body.velocity.y, 5.3f, 5.5f);
        // After leaving the wall and steering right for 10 frames, the slime is 1.3–1.45 units
        // from where it clung.
        Play.Run("contact CLING_COL_L OnTriggerExit2D BLOCK", "release LEFT", "touch RIGHT", "frames 10");
        Assert.InRange(slime.transform.position.x - x, 1.3f, 1.45f);
        // With no input, sideways drift has stopped within 40 frames, so x stays the same over the
        // next 10.
        Play.Run("release", "frames 40");
        float end = slime.transform.position.x;
        Play.Frames(10);
        Assert.Equal(end, slime.transform.position.x);
    }

    [Fact]
    public void GamePadAndPadButton_TouchEdges()
    {
        GameOver(GameMode.STORY, 6);
        GamePad pad = Play.Get<GamePad>("GamePad");

        // Touches are given in screen space at a button's position; the touch at (400, 500)
        // presses no button.
        int left = Engine.Touch(Play.Obj("LEFT").transform.position);
        int outside = Engine.Touch(new Vector2(400f, 500f));
        pad.UpdateGamePad();
        Assert.True(pad.isOn(GamePad.Button.LEFT));
        Assert.False(pad.isOn(GamePad.Button.RIGHT));
        // isFirstOn is true on the first check after a press and false when asked again.
        Assert.True(pad.isFirstOn(GamePad.Button.LEFT));
        Assert.False(pad.isFirstOn(GamePad.Button.LEFT));

        // A touch 70 units right of and below the jump button's position still presses JUMP.
        int edge = Engine.Touch(Play.Obj("JUMP").transform.position + new Vector3(70f, -70f));
        Engine.Release(left);
        pad.UpdateGamePad();
        Assert.False(pad.isOn(GamePad.Button.LEFT));
        Assert.True(pad.isOn(GamePad.Button.JUMP));
        // The release edge is also reported only once.
        Assert.True(pad.isFirstOff(GamePad.Button.LEFT));
        Assert.False(pad.isFirstOff(GamePad.Button.LEFT));

        PadButton jump = pad.PAD_BUTTONS[(int)GamePad.Button.JUMP];
        Assert.True(jump.CheckFirst(false));
        jump.StateFlag = true;
        // With StateFlag forced on, the first CheckFirst(true) answers true and the repeat answers
        // false.
        Assert.True(jump.CheckFirst(true));
        Assert.False(jump.CheckFirst(true));
        Engine.Release(outside);
        Engine.Release(edge);
    }

    [Fact]
    public void AudioManager_PlaysOneMusicAtATime()
    {
        Play.Boot();
        // A second track replaces the first, so one music source remains, and asking again for the
        // track already playing prints nothing.
        AudioManager.Instance.PlayBgm(SoundId.ID.BGM_CLEAR);
        AudioManager.Instance.PlayBgm(SoundId.ID.BGM_GAMEOVER);
        Assert.Equal("BGM158-131031-nandainoitteme-mp3", Assert.Single(Play.Music()).clip.name);
        Assert.Equal(string.Empty, Play.Output(() => AudioManager.Instance.PlayBgm(SoundId.ID.BGM_GAMEOVER)));

        AudioManager.Instance.StopBgm();
        Assert.Empty(Play.Music());
        // PlayBgm with no argument starts the last track again after a stop, and a volume change
        // applies to the source that is playing.
        AudioManager.Instance.PlayBgm();
        Assert.Equal("BGM158-131031-nandainoitteme-mp3", Assert.Single(Play.Music()).clip.name);
        AudioManager.Instance.SetBgmVolume(0.2f);
        Assert.Equal(0.2f, Assert.Single(Play.Music()).volume);
    }
}
