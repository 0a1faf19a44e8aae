/*
 * A mission the player holds, with its progress. Completing it sends a MissionCompleteEvent.
 */
using System;

[Serializable]
public class ActiveMissionData : ActiveObjectiveData<MissionData>
{
    public ActiveMissionData() { }

    public ActiveMissionData(MissionData missionData) : base(missionData) { }

    protected override IObjectiveList ObjectiveList { get { return MissionList.Instance; } }

    public int MissionId { get { return objectiveId; } }

    public MissionData MissionData { get { return ObjectiveData; } }

    public override void HandleComplete()
    {
        MissionCompleteEvent.Send(MissionData);
    }
}
