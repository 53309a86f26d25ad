// Jobs 21 and 22 of ../shared/JOBS.md: training, and the screens' small parts.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainingAndScreenJobs
{
    [Fact]
    public void Job21_Training()
    {
        Play.Boot();
        // Training loads the chosen stage followed by R0000: with no kept id this is L0001, and
        // with 5733 it is L0002.
        Play.Run("call TitleManager GoTraining");
        Assert.Equal(new[] { "L0001", "R0000" }, Play.Floors());

        Play.Boot(s => s.LastTrainingStageId = 5733);
        Play.Run("click BTN_TRAINING", "frames 61");
        Assert.Equal(new[] { "L0002", "R0000" }, Play.Floors());
        Assert.Equal("5733", Play.Text("SAMPLE_TEXT"));

        // Climbing 3 units clears the stage and counts it; damage counts a death and the slime is
        // alive again.
        Play.Run("move Slime 0 3", "frames 62");
        Assert.Equal("CLEAR\n1", Play.Text("TEXT_CLEAR"));
        Play.Run("contact Slime OnTriggerEnter2D DAMAGE", "frames 62");
        Assert.Equal("DEATH\n1", Play.Text("TEXT_DEATH"));
        Assert.True(Play.Slime.IsLive());

        // 999, an id missing from the table, is refused with a miss sound and the floors stay;
        // 5032 loads L0003, resets both counters and is saved.
        Assert.Contains("pp_battle_attackmiss", Play.Output("type INPUT_FIELD 999", "click BTN_OK"));
        Assert.Equal(new[] { "L0002", "R0000" }, Play.Floors());
        Play.Run("type INPUT_FIELD 5032", "click BTN_OK", "frames 62");
        Assert.Equal(new[] { "L0003", "R0000" }, Play.Floors());
        Assert.Equal("CLEAR\n0", Play.Text("TEXT_CLEAR"));
        Assert.Equal("DEATH\n0", Play.Text("TEXT_DEATH"));
        Assert.Equal(5032, Play.Save.LastTrainingStageId);

        Play.Run("click BTN_BACK");
        Assert.Equal("5032", Play.Text("BTN_TRAINING_TEXT"));
    }

    [Fact]
    public void Job22_CameraCurtainBlinkAndPadColours()
    {
        Play.Boot();
        Assert.Equal(new Rect(0f, 0f, 1f, 1f), Play.Get<Camera>("MainCamera").rect);
        // A screen height of 1280 shrinks the camera to 0.75 of the height, which is 960/1280,
        // with 0.125 above and below; the finally block restores 960.
        Screen.height = 1280;
        try
        {
            Play.Run("click BTN_CREDIT");
            Rect rect = Play.Get<Camera>("MainCamera").rect;
            Assert.Equal(0.75f, rect.height, 3);
            Assert.Equal(0.125f, rect.y, 3);
        }
        finally
        {
            Screen.height = 960;
        }

        Play.Boot();
        // The title fades in behind a curtain that is gone after 61 frames, by which time the
        // touch text has blinked off.
        Assert.True(Play.Get<Image>("Curtain").color.a < 1f);
        Assert.True(Play.Get<Text>("TEXT_TOUCH").enabled);
        Play.Frames(61);
        Assert.Null(Play.Obj("Curtain"));
        Assert.False(Play.Get<Text>("TEXT_TOUCH").enabled);

        Play.Climb();
        // A pressed pad button is fully opaque, and once released it drops to half alpha.
        Play.Run("touch LEFT", "touch LEFT");
        Assert.Equal(1f, Play.Get<Image>("LEFT").color.a);
        Play.Run("release", "frames 1");
        Assert.Equal(0.5f, Play.Get<Image>("LEFT").color.a);
    }
}
