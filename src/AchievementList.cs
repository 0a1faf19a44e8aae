/*
 * The achievements of the achievement table in Resources, looked up by id, and the adding of
 * those a player doesn't hold yet.
 */
using System.Collections.Generic;

public class AchievementList : IObjectiveList
{
    private const string ResourcePath = "achievementList";
    private static readonly string[] Header = { "id", "objectiveType", "time", "displayType", "neededPoints", "key", "title" };

    private static AchievementList instance;
    private readonly List<AchievementData> achievements = new List<AchievementData>();

    public static AchievementList Instance
    {
        get
        {
            if (null == instance)
            {
                Load();
            }
            return instance;
        }
    }

    public static void Load()
    {
        if (null != instance)
        {
            return;
        }

        instance = new AchievementList();
        foreach (string[] row in ObjectiveTable.Read(ResourcePath, Header))
        {
            AchievementData achievement = ObjectiveTable.Fill(new AchievementData(), row);
            achievement.key = row[5];
            instance.achievements.Add(achievement);
        }
    }

    public bool GetObjective(int objectiveID, out ObjectiveData objectiveData)
    {
        objectiveData = achievements.Find(a => a.id == objectiveID);
        return null != objectiveData;
    }

    public void PopulateAchievements(List<ActiveAchievementData> active)
    {
        foreach (AchievementData achievement in achievements)
        {
            if (!active.Exists(a => a.ObjectiveId == achievement.id))
            {
                active.Add(new ActiveAchievementData(achievement));
            }
        }
    }
}
