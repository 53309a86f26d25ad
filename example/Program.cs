// The start: registers the scenes and assets, loads PreTitle, then reads commands from standard
// input until quit or the end of the input. A script's exception is written and the game goes
// on, as the engine does.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("PreTitle");
        Engine.Step(Commands.FRAME);
        Engine.Step(Commands.FRAME);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Commands.Run(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("exception " + e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
