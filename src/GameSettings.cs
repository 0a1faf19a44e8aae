public static class GameSettings
{
    // ProceduralLevel
    public const int InvalidObjective = -1;

    // Data
    public const int InvalidMission = -1;
    public const int MissionCount = 3;

    //MissionList

    public const string NutDoublerToken = "nutDoubler";
    
    // It's a common usage request that items should be permanently unlocked.  Get these keys
    // we can keep them when restoring to default.
    public static readonly string[] PermanentKeys = new string[]{NutDoublerToken};
}
