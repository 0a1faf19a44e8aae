// The tests' base: a fresh stand-in engine and save folder for each test, and the example's scenes.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = SaveFolder;
    }

    public void Dispose()
    {
        Host.Reset();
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
