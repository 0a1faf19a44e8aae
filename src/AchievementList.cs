/*
 * The achievements of the achievement table in Resources, looked up by id, and the adding of
 * those a player doesn't hold yet.
 */
using System.Collections.Generic;

public class AchievementList : ObjectiveTable<AchievementList, AchievementData>
{
    protected override string ResourcePath { get { return "achievementList"; } }
    protected override string[] Header { get { return new[] { "id", "objectiveType", "time", "displayType", "neededPoints", "key", "title" }; } }

    protected override void FillRest(AchievementData achievement, string[] row)
    {
        achievement.key = row[5];
    }

    public void PopulateAchievements(List<ActiveAchievementData> active)
    {
        foreach (AchievementData achievement in objectives)
        {
            if (!active.Exists(a => a.ObjectiveId == achievement.id))
            {
                active.Add(new ActiveAchievementData(achievement));
            }
        }
    }
}
