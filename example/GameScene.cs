// The game scene, built in code as the scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
    static Generator.ThemeList themeList;

    // the theme list asset that GameManager holds; built once with its themes and section prefabs
    internal static Generator.ThemeList ThemeList()
    {
        if (themeList == null)
        {
            themeList = ScriptableObject.CreateInstance<Generator.ThemeList>();
        }
        return themeList;
    }

    static partial void AddGame()
    {
    }
}
