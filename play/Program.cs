/*
 * Drives the game from standard input. Main boots the screen, the PlayerPrefs file and the Load
 * scene, then maps each input line to frames, a button click, a finger tap or drag, a pause toggle
 * or a scene dump. Tap and Drag press, move and release one pointer through Finger, and step
 * frames in between so the game sees every stage.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: the screen, the PlayerPrefs file, the frames and the finger, driven by commands on standard input.
/// </summary>
public static class Program
{
    const int FramesAfter = 5;
    const int DragSteps = 10;
    const string Usage = "usage: frames N | click NAME | tap X Y | drag X1 Y1 X2 Y2 | background | foreground | show | quit";

    public static void Boot(string prefsPath)
    {
        Screen.SetResolution(1080, 1920, true);
        PlayerPrefs.Use(prefsPath);
        Engine.Launch(SceneList.scenes, "Load");
        Engine.Frames(FramesAfter);
    }

    public static void Tap(float x, float y)
    {
        Finger(x, y, true);
        Engine.Frames(2);
        Finger(x, y, false);
        Engine.Frames(FramesAfter);
    }

    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Finger(x1, y1, true);
        Engine.Frame();
        // Ten steps with t running from 0.1 to 1.0. From (0,0) to (100,0) the finger passes x =
        // 10, 20 … 100, so the last move lands on the release point.
        for (int i = 1; i <= DragSteps; i++)
        {
            float t = (float)i / DragSteps;
            Finger(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, true);
            Engine.Frame();
        }
        Finger(x2, y2, false);
        Engine.Frames(FramesAfter);
    }

    static void Finger(float x, float y, bool pressed)
    {
        // The coordinates go through the main camera, so x and y are scene units rather than
        // pixels.
        Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), pressed);
    }

    static float F(string s)
    {
        // Invariant culture keeps "1.5" a decimal whatever the host locale is.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    public static void Main(string[] args)
    {
        string prefs = "player.prefs";
        if (args.Length >= 2 && args[0] == "--prefs")
            prefs = args[1];

        Boot(prefs);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0)
                continue;
            // A missing argument throws IndexOutOfRangeException and a bad number throws
            // FormatException. Both print the usage and skip the trailing frames, as an unknown
            // command does.
            try
            {
                switch (a[0])
                {
                    case "frames": Engine.Frames(int.Parse(a[1])); break;
                    case "click": if (!Engine.Click(a[1])) Console.WriteLine("no button " + a[1]); break;
                    case "tap": Tap(F(a[1]), F(a[2])); break;
                    case "drag": Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4])); break;
                    case "background": Engine.Pause(true); break;
                    case "foreground": Engine.Pause(false); break;
                    case "show": Console.WriteLine(Engine.Dump()); break;
                    case "quit": Engine.Quit(); return;
                    default: Console.WriteLine(Usage); continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
                continue;
            }
            // This runs after every handled command, including a failed click. A tap therefore
            // gets its own five frames after release plus these five.
            Engine.Frames(FramesAfter);
        }
    }
}
