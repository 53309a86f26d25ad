// Jobs 1 to 10 of ../shared/JOBS.md: start and title.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleJobs
{
    [Fact]
    public void Job01_BootFixesTheLanguageRequestsTheBannerAndLoadsTheTitle()
    {
        Play.Boot();
        // On restart the language is read from LANG, so a Japanese locale gives the Japanese
        // title; the finally block puts English back for the other tests.
        Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
        try
        {
            string output = Play.Output(Play.Restart);

            Assert.Contains("banner ad", output);
            Assert.Equal("Title", Engine.SceneName);
            Assert.False(Global.Instance.IsEnglish());
            Assert.Equal("スライムクライム", Play.Text("TEXT_TITLE"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        }
    }

    [Fact]
    public void Job02_TitleScreen()
    {
        // With an interstitial loaded before boot, the title shows it; a later boot with none
        // loaded does not, and a game over loads one again.
        AdMobManager.Instance.LoadInterstitial(0);
        string output = Play.Output(() => Play.Boot(s => s.LastTrainingStageId = 5733));

        Assert.Contains("interstitial ad", output);
        Assert.Equal("SLIME CLIMB", Play.Text("TEXT_TITLE"));
        Assert.Equal("- Climb to help a Lucifer -", Play.Text("TEXT_SUB_TITLE"));
        Assert.Equal("Ver1.0.3", Play.Text("TEXT_VERSION"));
        Assert.Equal("MORE\n  GAME'S", Play.Text("TEXT_MORE_GAMES"));
        Assert.Equal("Touch to Start", Play.Text("TEXT_TOUCH"));
        // The training button shows the stage id kept in the save.
        Assert.Equal("5733", Play.Text("BTN_TRAINING_TEXT"));
        Assert.Equal("BGM119-110921-izasutesere-mp3", Assert.Single(Play.Music()).clip.name);

        Global.Instance.SetEnglishFlg(false);
        // With Japanese on, the serif text differs between two samples taken 60 frames apart.
        Play.Frames(60);
        string serif = Play.Text("TEXT_LUCIFER_SERIF");
        Play.Frames(60);
        Assert.NotEqual(serif, Play.Text("TEXT_LUCIFER_SERIF"));

        Assert.Contains("quit", Play.Output("key Escape"));

        Assert.DoesNotContain("interstitial ad", Play.Output(() => Play.Boot()));
        Play.Climb();
        Play.Save.CurrentLife = 18;
        Play.Run("contact Slime OnTriggerEnter2D DAMAGE", "frames 31");
        Assert.True(AdMobManager.Instance.IsLoadedInterstitial());
    }

    [Fact]
    public void Job03_StartACourse()
    {
        Play.Boot();
        // With no records the touch goes straight to the easy story course; once easy has a time,
        // the title stays and the course is picked from mode select.
        Play.Run("click BTN_TOUCH");
        Assert.Equal("Clime", Engine.SceneName);
        Assert.Equal(GameMode.STORY, Play.Save.CurrentGameMode);
        Assert.Equal(TowerId.EASY, Play.Save.CurrentTowerId);

        Play.Boot(s => s.RecordTimeStoryEasy = 100);
        Play.Run("click BTN_TOUCH");
        Assert.Equal("Title", Engine.SceneName);
        Play.Run("click BTN_STORY_NORMAL");
        Assert.Equal(TowerId.NORMAL, Play.Save.CurrentTowerId);

        Play.Boot();
        // Test mode loads L0001, R0001 and L0002 and starts with 24 lives.
        Play.Run("call TitleManager PlayTestMode");
        Assert.Equal(GameMode.TEST, Play.Save.CurrentGameMode);
        Assert.Equal(new[] { "L0001", "R0001", "L0002" }, Play.Floors());
        Assert.Equal(24, Play.Save.CurrentLife);
    }

    [Fact]
    public void Job04_ModeSelectOpensEachCourseAfterTheOneBefore()
    {
        Play.Boot(s => s.RecordTimeStoryEasy = 75);
        Play.Run("click BTN_TOUCH");

        // A course with no time shows --:--, and the endless button appears only once both story
        // courses have a time.
        Assert.Equal("EASY COURSE\nBestTime\t01:15", Play.Text("BTN_STORY_EASY_TEXT"));
        Assert.Equal("NORMAL COURSE\nBestTime\t--:--", Play.Text("BTN_STORY_NORMAL_TEXT"));
        Assert.Null(Play.Obj("BTN_ENDRESS"));

        Play.Boot(s => { s.RecordTimeStoryEasy = 75; s.RecordTimeStoryNormal = 90; s.RecordScoreEndress = 12; });
        Play.Run("click BTN_TOUCH");
        Assert.Equal("ENDRESS COURSE\nBestScore\t12F", Play.Text("BTN_ENDRESS_TEXT"));
    }

    [Fact]
    public void Job05_ContinueTheSuspendedGameAfterARestart()
    {
        Play.Boot();
        Play.Climb();
        // Moving up and entering the next floor, then saving from the menu, leaves a run that the
        // title offers as Continue after a restart.
        Play.Run("move Slime 0 2.8", "contact FloorEntryChecker OnTriggerEnter2D Slime", "frames 70");
        Play.Run("click BTN_MENU", "click BTN_SAVE_EXIT");

        Play.Restart();
        Assert.Equal("Continue", Play.Text("TEXT_TOUCH"));
        Play.Run("click BTN_TOUCH", "frames 61");

        Assert.Equal(GameMode.STORY, Play.Save.CurrentGameMode);
        Assert.Equal("2F", Play.Text("TEXT_FLOOR"));
        Assert.Equal(new[] { "R0001", "L0002", "R0002" }, Play.Floors());
        // The resumed run is on 2F with its following floors and 23 lives, one fewer than a new
        // run.
        Assert.Equal(23, Play.Save.CurrentLife);
        Assert.True(Play.Slime.IsLive());

        Play.Boot();
        // An endless run comes back with the same random floors it was saved with.
        Play.Climb("PlayEndressMode");
        string[] floors = Play.Floors();
        Play.Run("click BTN_MENU", "click BTN_SAVE_EXIT");
        Play.Restart();
        Play.Run("click BTN_TOUCH", "frames 61");
        Assert.Equal(floors, Play.Floors());
    }

    [Fact]
    public void Job06_SoundSwitchesAreSavedAndApplied()
    {
        Play.Boot();
        // The music switch mutes the playing track at once, and after a pause and restart the
        // saved switch keeps it muted.
        Play.Run("click BTN_BGM");
        Assert.False(Play.Save.BgmFlg);
        Assert.Equal(0f, Assert.Single(Play.Music()).volume);
        Assert.NotNull(Play.Obj("BTN_BGM_MASK"));

        Play.Run("pause");
        Play.Restart();
        Assert.Equal(0f, Assert.Single(Play.Music()).volume);

        Play.Climb();
        // With effects switched off, sounds are still played, at volume 0.
        Play.Run("click BTN_MENU", "click BTN_MENU_SE");
        Assert.False(Play.Save.SeFlg);
        Assert.Contains("volume 0 one shot", Play.Output("contact Slime OnTriggerEnter2D DAMAGE"));

        Play.Boot();
        // SoundToggle(false) mutes the music just as the button does.
        Play.Run("call TitleManager SoundToggle false");
        Assert.Equal(0f, Assert.Single(Play.Music()).volume);
    }

    [Fact]
    public void Job07_CreditsInThePlayersLanguageAndBack()
    {
        Play.Boot();
        Global.Instance.SetEnglishFlg(false);
        // The credits follow the language flag.
        Play.Run("click BTN_CREDIT");
        Assert.StartsWith("効果音：魔王魂様", Play.Text("TEXT_MAIN"));

        Play.Run("click BTN_BACK");
        Assert.Equal("Title", Engine.SceneName);
    }

    [Fact]
    public void Job08_DebugScreen()
    {
        Play.Boot();
        // All-clear sets easy to 3600 s and endless to 1; reset save zeroes the records, the
        // language button turns English off, and in a climb the menu then shows a warp button.
        Play.Run("call TitleManager GoDebug", "click BTN_ALL_CLEAR");
        Assert.True(Global.Instance.IsDebug());
        Assert.Equal(3600, Play.Save.RecordTimeStoryEasy);
        Assert.Equal(1, Play.Save.RecordScoreEndress);

        Play.Run("click BTN_RESET_SAVE", "click BTN_LANGUAGE");
        Assert.Equal(0, Play.Save.RecordTimeStoryEasy);
        Assert.False(Global.Instance.IsEnglish());

        Play.Run("click BTN_GO_TITLE");
        Play.Climb();
        Play.Run("click BTN_MENU");
        Assert.NotNull(Play.Obj("BTN_WARP_NEXT"));
    }

    [Fact]
    public void Job09_MoreGamesOpensTheStorePage()
    {
        Play.Boot();
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.moregames", Play.Output("click BTN_MORE_GAMES"));
    }

    [Fact]
    public void Job10_ShareWithTheStageIdWhichIsKeptForTraining()
    {
        Play.Boot();
        // From the title, sharing saves a screenshot to persistent data and posts the general
        // text; from the menu it posts the stage id, keeps it for training and leaves the menu
        // open.
        string title = Play.Output("click BTN_SHARE", "frames 15");
        Assert.Contains("screenshot " + Path.Combine(Application.persistentDataPath, "sc_ss.png"), title);
        Assert.Contains("share \"Simple jump action. #SlimeClimbing \"", title);

        Play.Climb();
        string menu = Play.Output("click BTN_MENU", "click BTN_MENU_SHARE", "frames 16");
        Assert.Contains("share \"Can you break through? [StageID:2302] #SlimeClimbing \"", menu);
        Assert.Equal(2302, Play.Save.LastTrainingStageId);
        Assert.NotNull(Play.Obj("MENU_PANEL"));
    }
}
