/*
 * The missions of the mission table in Resources, looked up by id, and the filling of a player's
 * active missions from those not yet completed.
 */
using System.Collections.Generic;

public class MissionList : ObjectiveTable<MissionList, MissionData>
{
    protected override string ResourcePath { get { return "missionList"; } }
    protected override string[] Header { get { return new[] { "id", "objectiveType", "time", "displayType", "neededPoints", "title", "description", "reward" }; } }

    protected override void FillRest(MissionData mission, string[] row)
    {
        mission.title = row[5];
        mission.description = row[6];
        mission.reward = int.Parse(row[7]);
    }

    /// <summary>
    /// Tops the active list up to GameSettings.MissionCount, in table order, with missions that are
    /// neither completed nor already active.
    /// </summary>
    public void PopulateMissions(List<int> completed, List<ActiveMissionData> active)
    {
        for (int i = 0; i < objectives.Count && active.Count < GameSettings.MissionCount; i++)
        {
            MissionData mission = objectives[i];
            if (!completed.Contains(mission.id) && !active.Exists(m => m.MissionId == mission.id))
            {
                active.Add(new ActiveMissionData(mission));
            }
        }
    }
}
