// The example does the engine's part for the game's scripts: it builds the scene, runs the frames
// and takes typed commands from standard input, one a line, printing what the screen shows after
// each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string Usage = "commands: tap | share | hold left|right|none | press left|right | release left|right | wait SECONDS";

    public static void Main()
    {
        var scene = GameScene.Build();
        Console.WriteLine(Usage);
        Console.WriteLine(scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(run(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? scene.Screen() : Usage);
        }
    }

    static bool run(GameScene scene, string[] words)
    {
        var command = words.Length > 0 ? words[0] : "";
        var arg = words.Length == 2 ? words[1] : null;
        float seconds;
        if (words.Length == 1 && command == "tap")
        {
            scene.Tap();
        }
        else if (words.Length == 1 && command == "share")
        {
            if (GUIManagerEx.Instance.IsOpen<ResultPanel>())
            {
                scene.ResultPanel.OnPressShareButton();
            }
        }
        else if (command == "hold" && (arg == "left" || arg == "right" || arg == "none"))
        {
            Engine.SetKey(KeyCode.LeftArrow, arg == "left");
            Engine.SetKey(KeyCode.RightArrow, arg == "right");
        }
        else if (command == "press" && (arg == "left" || arg == "right"))
        {
            if (arg == "left") scene.GamePanel.OnPressLeft(); else scene.GamePanel.OnPressRight();
        }
        else if (command == "release" && (arg == "left" || arg == "right"))
        {
            if (arg == "left") scene.GamePanel.OnReleaseLeft(); else scene.GamePanel.OnReleaseRight();
        }
        else if (command == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
        {
            Engine.Run(seconds);
        }
        else
        {
            return false;
        }
        return true;
    }
}
