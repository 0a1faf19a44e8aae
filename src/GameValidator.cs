/*
 * Lets the menu or game scene be started on its own: when no GameManager exists, the scene records
 * which mode it is and loads the boot scene, whose GameManager.Start then opens that mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameValidator
{
    public enum Mode
    {
        None,
        Menu,
        Game
    }

    public const string BootScene = "Boot";

    public static Mode ForceMode { get; private set; }

    public static void Validate(Mode mode)
    {
        if (null == GameManager.Instance)
        {
            ForceMode = mode;
            Debug.Log("No GameManager, loading " + BootScene + " for mode " + mode);
            SceneManager.LoadSceneAsync(BootScene, LoadSceneMode.Single);
        }
    }
}
