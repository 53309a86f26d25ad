// Jobs 11 to 20 of ../shared/JOBS.md: the climb.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with Play.Boot, which resets the save data to its defaults and loads the title.
/// No test therefore depends on another's state, and several boot a second time to try a second
/// course.
/// </summary>
public class ClimbJobs
{
    [Fact]
    public void Job11_ClimbStart()
    {
        Play.Boot(s => s.RecordTimeStoryEasy = 100);
        Play.Run("call TitleManager PlayStoryNormalMode");

        Assert.Equal("NORMAL COURSE", Play.Text("TEXT_TOWER"));
        Assert.Equal("1F", Play.Text("TEXT_FLOOR"));
        Assert.Equal("00:00", Play.Text("TEXT_TIME"));
        Assert.Equal("......", Play.Text("TEXT_LIFE"));
        Assert.Equal(new[] { "L0056", "R0010", "L0085" }, Play.Floors());
        Assert.Equal("BGM169-141031-amagumorinosukima-wav", Assert.Single(Play.Music()).clip.name);
        Assert.False(Play.Slime.IsLive());

        // The slime is not live at the start. 61 frames, the same second that Play.Climb waits,
        // bring it in at (-3.8, -2.2).
        Play.Frames(61);
        Assert.True(Play.Slime.IsLive());
        Assert.Equal(new Vector2(-3.8f, -2.2f), (Vector2)Play.Slime.transform.position);

        Play.Boot();
        Play.Climb("PlayEndressMode");
        string[] floors = Play.Floors();
        // Only the first letter of each floor name is checked, which gives the same left, right,
        // left order as the normal course.
        Assert.Equal("LRL", string.Concat(floors.Select(f => f[0])));
    }

    [Fact]
    public void Job12_ControlsWalkTurnJumpAndCutTheRise()
    {
        Play.Boot();
        Play.Climb();
        Slime slime = Play.Slime;

        Play.Run("touch RIGHT", "frames 9");
        Assert.Equal(-3.3f, slime.transform.position.x, 3);
        Play.Run("release", "touch LEFT");
        // Touching LEFT turns the slime at once: LeftFlg is set and the sprite is flipped on the
        // same command, with no frame run between.
        Assert.True(slime.LeftFlg);
        Assert.True(slime.GetComponent<SpriteRenderer>().flipX);

        Play.Run("release", "touch JUMP");
        Assert.True(slime.IsJumping());
        Assert.Equal(11f, slime.GetComponent<Rigidbody2D>().velocity.y, 3);
        // Letting go of JUMP while rising takes the upward speed from 11 to 0, so a short tap
        // gives a low jump.
        Play.Run("release JUMP");
        Assert.Equal(0f, slime.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void Job13_NextFloor()
    {
        Play.Boot();
        Play.Climb();
        Play.Run("move Slime 0 2.8");
        string output = Play.Output("contact FloorEntryChecker OnTriggerEnter2D Slime", "frames 70");

        Assert.Contains("se_maoudamashii_system47", output);
        Assert.Equal("2F", Play.Text("TEXT_FLOOR"));
        Assert.Equal(new[] { "R0001", "L0002", "R0002" }, Play.Floors());
        // After 70 frames the slime is back at y -2.2, the height at which it started on 1F.
        Assert.Equal(-2.2f, Play.Slime.transform.position.y, 3);
        Assert.True(Play.Slime.IsLive());

        Play.Boot();
        Play.Climb("PlayEndressMode");
        Play.Run("move Slime 0 2.8", "contact FloorEntryChecker OnTriggerEnter2D Slime", "frames 70");
        string[] saved = { Play.Save.CurrentFloorName1, Play.Save.CurrentFloorName2, Play.Save.CurrentFloorName3 };
        Assert.Equal(Play.Floors().Select(FloorId.GetFloorPrefabPath), saved);
        Assert.Equal("RLR", string.Concat(Play.Floors().Select(f => f[0])));
    }

    [Fact]
    public void Job14_DeathAndRevivalUntilTheBottleIsEmpty()
    {
        Play.Boot();
        Play.Climb();
        Assert.Contains("pp_decide_big_comical2", Play.Output("contact Slime OnTriggerEnter2D DAMAGE"));
        Assert.False(Play.Slime.IsLive());
        Assert.Equal(1, Play.Save.CurrentDeathCount);

        Play.Frames(62);
        Assert.True(Play.Slime.IsLive());
        Assert.Equal(22, Play.Save.CurrentLife);

        // Moving to y -5.5 kills with no contact sent, so a fall is found by the game's own check
        // of the position.
        Play.Run("move Slime 0 -5.5");
        Assert.False(Play.Slime.IsLive());
        Play.Frames(62);

        // With CurrentLife at 18 the death no longer revives. After 31 frames the GAME OVER text
        // shows instead.
        Play.Save.CurrentLife = 18;
        Play.Run("contact Slime OnTriggerEnter2D DEATH_BALL", "frames 31");
        Assert.Equal("GAME OVER", Play.Text("TXT_GAME_OVER"));
    }

    [Fact]
    public void Job15_ContinueWindowAdBonusAndContinue()
    {
        Play.Boot();
        Play.Climb();
        Play.Save.CurrentLife = 18;
        string output = Play.Output("contact Slime OnTriggerEnter2D DAMAGE", "frames 31");
        Assert.Contains("BGM158-131031-nandainoitteme-mp3", output);
        Assert.Equal("CONTINUE  (✖3)", Play.Text("BTN_CONTINUE_TEXT"));
        Assert.Equal("VIEW AD\n→ CONTINUE BONUS", Play.Text("BTN_AD_TEXT"));
        Assert.Null(Play.Obj("NEW_RECORD"));

        // The ad adds 6 to CurrentLife, taking it from 18 to 24, and the count on the continue
        // button goes from 3 to 4. It can be used once, as the button is then not interactable.
        Assert.Contains("video ad shown", Play.Output("click BTN_AD"));
        Assert.Equal(24, Play.Save.CurrentLife);
        Assert.Equal("CONTINUE  (✖4)", Play.Text("BTN_CONTINUE_TEXT"));
        Assert.False(Play.Get<UnityEngine.UI.Button>("BTN_AD").interactable);

        // Continuing closes the window and revives the slime after 61 frames, which leaves
        // CurrentLife one lower, at 23.
        Play.Run("click BTN_CONTINUE", "frames 61");
        Assert.Null(Play.Obj("ContinueWindow"));
        Assert.True(Play.Slime.IsLive());
        Assert.Equal(23, Play.Save.CurrentLife);
    }

    [Fact]
    public void Job16_PlayTimeCountsWhileClimbingAndWhileWaitingToRevive()
    {
        Play.Boot();
        Play.Climb();
        // 61 frames make the second that Play.Climb waits, so the clock reads 00:01. After 90
        // more, about 2.5 s, it reads 00:02, and 60 more spent dead bring 00:03, so the clock
        // keeps running while the slime waits to revive.
        Assert.Equal("00:01", Play.Text("TEXT_TIME"));
        Play.Frames(90);
        Assert.Equal("00:02", Play.Text("TEXT_TIME"));
        Play.Run("contact Slime OnTriggerEnter2D DAMAGE", "frames 60");
        Assert.Equal("00:03", Play.Text("TEXT_TIME"));
        Assert.Equal(3, Play.Save.CurrentPlayTime);
    }

    [Fact]
    public void Job17_MenuPausesSavesAndExitsOrResets()
    {
        Play.Boot();
        Play.Climb();
        // With the menu open timeScale is 0, so 120 frames add nothing to the clock. The warp
        // buttons are there only with the debug flag, which Boot clears.
        Play.Run("click BTN_MENU", "frames 120");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("00:01", Play.Text("TEXT_TIME"));
        Assert.Null(Play.Obj("BTN_WARP_NEXT"));

        Play.Run("click BTN_RESUME");
        Assert.Equal(1f, Time.timeScale);
        // Save and exit goes back to the title, which then offers Continue. Resetting from the
        // menu of the resumed climb brings back Touch to Start.
        Play.Run("click BTN_MENU", "click BTN_SAVE_EXIT");
        Assert.Equal("Continue", Play.Text("TEXT_TOUCH"));

        Play.Run("click BTN_TOUCH", "frames 61", "click BTN_MENU", "click BTN_RESET_GAME");
        Assert.Equal("Touch to Start", Play.Text("TEXT_TOUCH"));

        Play.Boot();
        // The debug flag is set after Boot, because Boot clears it, so the warp buttons show in
        // the menu.
        Global.Instance.SetDebugFlg(true);
        Play.Climb();
        Play.Run("click BTN_MENU", "click BTN_WARP_NEXT");
        Assert.Equal("2F", Play.Text("TEXT_FLOOR"));
        Assert.Equal(new[] { "R0001", "L0002", "R0002" }, Play.Floors());
        Play.Run("click BTN_WARP_PREV");
        Assert.Equal("1F", Play.Text("TEXT_FLOOR"));
    }

    [Fact]
    public void Job18_TheBackgroundSavesAndTheClimbComesBackPaused()
    {
        Play.Boot();
        Play.Climb();
        Play.Save.CurrentFloor = 7;
        // Going to the background writes SaveData.xml at once, with the floor value changed just
        // before.
        Play.Run("pause");
        Assert.Contains("<CurrentFloor>7</CurrentFloor>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveData.xml")));

        // Coming back opens the menu, so the climb stays paused at timeScale 0.
        Play.Run("resume");
        Assert.NotNull(Play.Obj("MENU_PANEL"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Job19_ClearWithLucifersWordsTheRecordAndBackToTheModeSelect()
    {
        Play.Boot();
        Play.Climb();
        Play.Frames(90);
        // 61 and 90 frames, about 2.5 s, give a clear time of 2 s. That time is shown as a new
        // record and stored, and the mode goes back to TITLE.
        string output = Play.Output("call ClimbManager DoClear");

        Assert.Contains("BGM039-070616-tamagokarahyokkori-mp3", output);
        Assert.Equal("It is the best play!\nYou are the strongest slime!\nClear time : 2sec.", Play.Text("TEXT_SERIF"));
        Assert.NotNull(Play.Obj("CLEAR_NEW_RECORD"));
        Assert.Equal("OK", Play.Text("TEXT_GO_TITLE"));
        Assert.Equal(2, Play.Save.RecordTimeStoryEasy);
        Assert.Equal(GameMode.TITLE, Play.Save.CurrentGameMode);

        Play.Run("click BTN_GO_TITLE");
        Assert.NotNull(Play.Obj("ModeSelectWindow"));
    }

    [Fact]
    public void Job20_EscapeKeepsTheGameSuspended()
    {
        Play.Boot();
        Play.Climb();
        // Escape leaves for the Title scene but keeps the mode at STORY, so the title offers to
        // continue.
        Play.Run("key Escape");
        Assert.Equal("Title", Engine.SceneName);
        Assert.Equal("Continue", Play.Text("TEXT_TOUCH"));
        Assert.Equal(GameMode.STORY, Play.Save.CurrentGameMode);
    }
}
