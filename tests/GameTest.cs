// The tests' base: a fresh stand-in engine and save folder for each test, and the example's scenes.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using ObleDor.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        NewProcess();
        Application.persistentDataPath = SaveFolder;
    }

    // as when the program ends and starts again: no objects or assets, and the statics of a new process
    protected static void NewProcess()
    {
        Host.Reset();
        UnityEngine.Random.InitState(0);
        ((IDictionary)typeof(Resources).GetField("registered", Statics).GetValue(null)).Clear();
        ((IDictionary)typeof(CrossPlatformInputManager).GetField("axes", Statics).GetValue(null)).Clear();
        SetStatic(typeof(Scenes), "themeList", null);
        SetStatic(typeof(MasterSaveSystem), "instance", null);
        SetStatic(typeof(PlayerPrefs), "prefs", null);
        foreach (string volume in new[] { "masterVolume", "musicVolume", "sfxVolume", "ambientVolume" })
        {
            SetStatic(typeof(AudioManager), volume, 1f);
        }
    }

    const BindingFlags Statics = BindingFlags.NonPublic | BindingFlags.Static;

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, Statics).SetValue(null, value);
    }

    public void Dispose()
    {
        NewProcess();
        if (Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
    }

    // boots the example's game to the main menu, as the start does
    protected static void Boot()
    {
        Scenes.Add();
        SceneManager.LoadSceneAsync(GameValidator.BootScene, LoadSceneMode.Additive);
        Program.Wait(8f);
    }

    // runs the start's commands and gives back what the program printed meanwhile
    protected static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Program.Run(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
