// The typed commands that drive the game, one a line; every command but show and quit is followed
// by one frame of 1/60 s, unless it is refused. The README lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands.cs and Scenes.cs are driven by Program.Main, which feeds each input line to Run and
/// stops when Run returns false. Both classes keep static state, so it lasts for the whole session.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One frame is about 0.0167 s. Program also steps twice by this amount before it reads the
    /// first line.
    /// </summary>
    public const float FRAME = 1f / 60f;

    /// <summary>
    /// Maps an object's name to the value Engine.Touch returned when that object was touched. It
    /// holds at most one entry per name and keeps it until a release command removes it.
    /// </summary>
    private static readonly Dictionary<string, int> mFingers = new Dictionary<string, int>();

    /// <summary>
    /// Runs one line; false when it is quit.
    /// </summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries stops runs of spaces from making empty words. A blank line gives zero
        // words and an empty command, which Act reports as no such command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : string.Empty;
        int count = words.Length;
        // Both quit and show match only when given alone, so "quit now" falls through to Act and
        // is refused.
        if (command == "quit" && count == 1)
        {
            return false;
        }
        if (command == "show" && count == 1)
        {
            Show();
            return true;
        }
        // Here frames starts at 1, so a bare "frames" steps once, and the || short-circuit leaves
        // it untouched. With an argument, "frames 120" steps 2 s and "frames 0" or a negative
        // count steps nothing. A word that is not an int makes the test false, and Act then
        // rejects the line.
        int frames = 1;
        if (command == "frames" && (count == 1 || count == 2 && int.TryParse(words[1], out frames)))
        {
            for (int i = 0; i < frames; ++i)
            {
                Engine.Step(FRAME);
            }
            return true;
        }
        // A refused command still returns true, so the session goes on, but no frame passes.
        if (!Act(command, words))
        {
            return true;
        }
        Engine.Step(FRAME);
        return true;
    }

    private static bool Act(string command, string[] words)
    {
        int count = words.Length;
        // Each command's word count is checked before its target is looked up. The type command
        // takes the rest of the line joined by single spaces, so "type F hello   world" sets
        // "hello world".
        if ((command == "click" || command == "touch") && count == 2
            || command == "call" && (count == 3 || count == 4)
            || command == "type" && count >= 2
            || (command == "contact" || command == "move" || command == "velocity") && count == 4)
        {
            // GameObject.Find only returns active objects, so a deactivated window's children
            // cannot be targeted until it is shown.
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("no active object named " + words[1]);
                return false;
            }
            switch (command)
            {
                case "click": return Click(target);
                case "touch":
                    // Touching a name that is already held keeps the first finger and does nothing
                    // more.
                    if (!mFingers.ContainsKey(target.name))
                    {
                        mFingers[target.name] = Engine.Touch(target.transform.position);
                    }
                    return true;
                case "call": target.SendMessage(words[2], count == 4 ? Arg(words[3]) : null); return true;
                case "type": return Type(target, string.Join(" ", words.Skip(2)));
                case "contact": return Contact(target, words[2], words[3]);
                case "move": target.transform.position = Point(words); return true;
                // Only velocity reaches the default case, and it needs a Rigidbody2D on the
                // target.
                default: target.GetComponent<Rigidbody2D>().velocity = Point(words); return true;
            }
        }
        if (command == "release" && count <= 2)
        {
            // The keys are copied with ToArray, because removing entries from a Dictionary while
            // enumerating its Keys throws. An unknown name releases nothing but still counts as
            // done, so a frame is stepped.
            foreach (string name in mFingers.Keys.ToArray())
            {
                if (count == 1 || name == words[1])
                {
                    Engine.Release(mFingers[name]);
                    mFingers.Remove(name);
                }
            }
            return true;
        }
        // The key name is matched ignoring case, so "space" and "Space" give the same KeyCode.
        if (command == "key" && count == 2 && Enum.TryParse(words[1], true, out KeyCode key))
        {
            Engine.HoldKey(key);
            return true;
        }
        if ((command == "pause" || command == "resume") && count == 1)
        {
            Engine.Pause(command == "pause");
            return true;
        }
        Console.WriteLine("no such command: " + string.Join(" ", words));
        return false;
    }

    private static bool Click(GameObject target)
    {
        // A missing or non-interactable button returns false, so Run steps no frame. Otherwise
        // onClick is invoked directly, with no pointer event.
        Button button = target.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine(target.name + " is no button");
            return false;
        }
        if (!button.interactable)
        {
            Console.WriteLine(target.name + " is disabled");
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    private static bool Type(GameObject target, string text)
    {
        InputField field = target.GetComponent<InputField>();
        if (field == null)
        {
            Console.WriteLine(target.name + " is no input field");
            return false;
        }
        field.text = text;
        return true;
    }

    // The physics' part: a contact with a named object or, where none has that name, with a bare
    // object that carries the name as its tag.
    private static bool Contact(GameObject target, string message, string otherName)
    {
        GameObject other = GameObject.Find(otherName);
        if (other == null)
        {
            // The created object is given a tag equal to its name, and it stays in the scene
            // afterwards.
            other = new GameObject(otherName);
            other.tag = otherName;
        }
        // An existing Collider2D is reused; only an object without one gets a BoxCollider2D.
        Collider2D collider = other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>();
        // Any message containing "Collision", such as OnCollisionEnter2D, gets a Collision2D built
        // from the other object. Every other message, such as the trigger ones, gets the bare
        // collider.
        target.SendMessage(message, message.Contains("Collision") ? new Collision2D(other) : collider);
        return true;
    }

    // The physics' part for move and velocity: where the engine would have carried the body, and
    // how fast it goes.
    private static Vector2 Point(string[] words)
    {
        // The invariant culture makes "1.5" parse whatever the locale. "move Slime 1.5 -2" gives
        // (1.5, -2). A malformed number throws, and Program's loop writes the exception.
        return new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
    }

    private static object Arg(string word)
    {
        // The bool test runs before the int test: "True" becomes a bool, "7" an int 7, and "1.5"
        // stays a string.
        if (bool.TryParse(word, out bool flag))
        {
            return flag;
        }
        if (int.TryParse(word, out int number))
        {
            return number;
        }
        return word;
    }

    /// <summary>
    /// The screen as text: the scene, each active Text and Button, the floors bottom first, and the slime.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        // Inactive objects and disabled Text components are skipped, so only what is visible is
        // listed.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
            {
                // Newlines are escaped so each text stays on one output line.
                Console.WriteLine("text " + go.name + ": " + text.text.Replace("\n", "\\n"));
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                Console.WriteLine("button " + go.name + (button.interactable ? string.Empty : " disabled"));
            }
            if (go.GetComponent<FloorManager>() != null || go.GetComponent<TrainingFloorManager>() != null)
            {
                // Only direct children carrying a Floor are listed, ordered by ascending world y.
                IEnumerable<Floor> floors = go.transform.Cast<Transform>().Select(t => t.GetComponent<Floor>()).Where(f => f != null);
                foreach (Floor floor in floors.OrderBy(f => f.transform.position.y))
                {
                    Console.WriteLine("floor " + floor.name);
                }
            }
        }
        // The first Slime in Engine.Objects is reported even if it is inactive.
        Slime slime = Engine.Objects.Select(o => o.GetComponent<Slime>()).FirstOrDefault(s => s != null);
        if (slime != null)
        {
            Vector3 pos = slime.transform.position;
            // Positions are printed with two decimals. Each flag is appended with a leading space
            // only when it is set, e.g. "player x=1.00 y=-2.50 alive jumping".
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "player x={0:0.00} y={1:0.00} {2}{3}{4}{5}",
                pos.x, pos.y, slime.IsLive() ? "alive" : "dead", slime.IsJumping() ? " jumping" : string.Empty,
                slime.GetComponent<Animator>().GetBool("Cling") ? " clinging" : string.Empty, slime.LeftFlg ? " left" : string.Empty));
        }
    }
}
