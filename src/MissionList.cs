/*
 * The missions of the mission table in Resources, looked up by id, and the filling of a player's
 * active missions from those not yet completed.
 */
using System.Collections.Generic;

public class MissionList : IObjectiveList
{
    private const string ResourcePath = "missionList";
    private static readonly string[] Header = { "id", "objectiveType", "time", "displayType", "neededPoints", "title", "description", "reward" };

    private static MissionList instance;
    private readonly List<MissionData> missions = new List<MissionData>();

    public static MissionList Instance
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

        instance = new MissionList();
        foreach (string[] row in ObjectiveTable.Read(ResourcePath, Header))
        {
            MissionData mission = ObjectiveTable.Fill(new MissionData(), row);
            mission.title = row[5];
            mission.description = row[6];
            mission.reward = int.Parse(row[7]);
            instance.missions.Add(mission);
        }
    }

    public bool GetObjective(int objectiveID, out ObjectiveData objectiveData)
    {
        objectiveData = missions.Find(m => m.id == objectiveID);
        return null != objectiveData;
    }

    /// <summary>
    /// Tops the active list up to GameSettings.MissionCount, in table order, with missions that are
    /// neither completed nor already active.
    /// </summary>
    public void PopulateMissions(List<int> completed, List<ActiveMissionData> active)
    {
        for (int i = 0; i < missions.Count && active.Count < GameSettings.MissionCount; i++)
        {
            MissionData mission = missions[i];
            if (!completed.Contains(mission.id) && !active.Exists(m => m.MissionId == mission.id))
            {
                active.Add(new ActiveMissionData(mission));
            }
        }
    }
}
