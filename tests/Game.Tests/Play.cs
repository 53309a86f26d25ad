// Shared by the tests: the example's scenes and commands over the engine stand-in's driver. The
// engine's state is static, so the tests run one at a time, and the run saves in a fresh folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Scenes.Register();
    }

    public static SaveData Save
    {
        get { return Global.Instance.GetSaveData(); }
    }

    /// <summary>
    /// Boots to the title from default save data, changed by setup, in English with debug off.
    /// </summary>
    public static void Boot(Action<SaveData> setup = null)
    {
        Save.InitData();
        if (setup != null)
        {
            setup(Save);
        }
        Global.Instance.SetEnglishFlg(true);
        Global.Instance.SetDebugFlg(false);
        Global.Instance.SetClearBackFlg(false);
        Time.timeScale = 1f;
        Start();
    }

    /// <summary>
    /// The program starts again: the save data is read from its file.
    /// </summary>
    public static void Restart()
    {
        typeof(Global).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Start();
    }

    private static void Start()
    {
        Commands.Run("release");
        SceneManager.LoadScene("PreTitle");
        Engine.Step(Commands.FRAME);
        Engine.Step(Commands.FRAME);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    /// <summary>
    /// Starts a course from the title and waits the second until the slime appears.
    /// </summary>
    public static void Climb(string course = "PlayStoryEasyMode")
    {
        Run("call TitleManager " + course, "frames 61");
    }

    /// <summary>
    /// What the game writes to the console while it runs.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    public static string Output(params string[] lines)
    {
        return Output(() => Run(lines));
    }

    public static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static Slime Slime
    {
        get { return Engine.Objects.Select(o => o.GetComponent<Slime>()).First(s => s != null); }
    }

    /// <summary>
    /// The floors on screen, bottom first.
    /// </summary>
    public static string[] Floors()
    {
        GameObject manager = Engine.Objects.First(o => o.GetComponent<FloorManager>() != null || o.GetComponent<TrainingFloorManager>() != null);
        return manager.transform.Cast<Transform>().Select(t => t.GetComponent<Floor>()).Where(f => f != null)
            .OrderBy(f => f.transform.position.y).Select(f => f.name).ToArray();
    }

    /// <summary>
    /// The music playing now: one source, or none.
    /// </summary>
    public static AudioSource[] Music()
    {
        return GameObject.Find("AudioManager").GetComponents<AudioSource>().Where(a => a.isPlaying && a.clip.name.StartsWith("BGM")).ToArray();
    }

    /// <summary>
    /// The video ads stand-in as a new program finds it: not initialised.
    /// </summary>
    public static void ResetVideoAds()
    {
        typeof(UnityEngine.Advertisements.Advertisement).GetProperty("isInitialized").SetValue(null, false);
    }

    /// <summary>
    /// A piece of a floor prefab, built from its components outside the scene and instantiated.
    /// </summary>
    public static GameObject Piece(string name, Action<GameObject> build)
    {
        GameObject prefab = Engine.MakeAsset(() =>
        {
            var go = new GameObject(name);
            go.AddComponent<SpriteRenderer>();
            build(go);
            return go;
        });
        return (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A bare body that the physics would report as touching: tagged, with a collider.
    /// </summary>
    public static Collider2D Body(string tag, float x = 0f, float y = 0f)
    {
        var go = new GameObject(tag);
        go.tag = tag;
        go.transform.position = new Vector2(x, y);
        go.AddComponent<Rigidbody2D>();
        return go.AddComponent<BoxCollider2D>();
    }

    public static Sprite[] Sprites(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = "sprite" + i }).ToArray();
    }

    public static void Frames(int count)
    {
        Run("frames " + count);
    }
}
