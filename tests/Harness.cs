using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does and drives it; each Launch is a new launch of the app.
/// </summary>
static class Harness
{
    static readonly string[] engineNamespaces = { "UnityEngine", "UnityEngine.UI", "UnityEngine.Events", "UnityEngine.SceneManagement" };

    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");
    }

    /// <summary>
    /// A new launch with the given preferences file: the app's static fields start over as in a new
    /// process, then the start program boots and runs until the Main menu.
    /// </summary>
    public static void Launch(string prefs = null, string culture = "en-US", int seed = 7)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        ResetStatics(typeof(GameController).Assembly.GetTypes());
        ResetStatics(typeof(Engine).Assembly.GetTypes().Where(t => !engineNamespaces.Contains(t.Namespace) && t.Name != "GeoServer"));
        UnityEngine.Random.InitState(seed);
        Program.Boot(prefs ?? NewPrefs());
        Seconds(1);
    }

    /// <summary>
    /// A new prefs file of a player past the tutorial, holding the given diamonds and saved normal game.
    /// </summary>
    public static string Prefs(string savedGame = null, int diamonds = 1000)
    {
        string prefs = NewPrefs();
        PlayerPrefs.Use(prefs);
        PlayerPrefsX.SetBool("firstLaunch", false);
        PlayerPrefs.SetInt("tunichDMDS", diamonds);
        if (savedGame != null)
            PlayerPrefs.SetString("tunich_gameSaved_mode0", savedGame);
        return prefs;
    }

    /// <summary>
    /// A first launch that skips the tutorial, as a player who has done it once.
    /// </summary>
    public static void LaunchPlayed(string culture = "en-US")
    {
        Launch(Prefs(), culture);
    }

    static void ResetStatics(System.Collections.Generic.IEnumerable<Type> types)
    {
        foreach (Type t in types)
        {
            if (t.IsGenericTypeDefinition)
                continue;
            FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (fields.Any(f => f.IsInitOnly))
                continue;
            foreach (FieldInfo f in fields.Where(f => !f.IsLiteral))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null)
            {
                DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = cctor.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                cctor.Invoke(null, null);
            }
        }
    }

    /// <summary>
    /// What the game writes to the log while the action runs.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static void Seconds(float seconds)
    {
        Engine.Frames((int)(seconds * 60));
    }

    public static void Click(string name)
    {
        Xunit.Assert.True(Engine.Click(name), "no active button " + name);
        Seconds(0.2f);
    }

    /// <summary>
    /// From the Main menu into the Game scene, the dealt pieces settled in the tray.
    /// </summary>
    public static GameController Play()
    {
        Click("ButtonPlay");
        Seconds(1.5f);
        return GameController.instance;
    }

    /// <summary>
    /// Runs the start program as its own process with the given input; returns what it printed.
    /// </summary>
    public static string RunProcess(string prefs, string input)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\" --prefs \"" + prefs + "\"");
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        psi.Environment["LANG"] = "en_US.UTF-8";
        using (Process p = Process.Start(psi))
        {
            p.StandardInput.Write(input);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }
}
