// The scenes that the game loads, built in code as the scene files would hold them.
public static partial class Scenes
{
    public static void Add()
    {
        AddBoot();
        AddMenu();
        AddGame();
    }

    static partial void AddBoot();
    static partial void AddMenu();
    static partial void AddGame();
}
