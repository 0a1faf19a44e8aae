/*
 * An achievement the player holds, with its progress. Report sends the progress to Social; a
 * completed achievement reports itself complete.
 */
using System;
using UnityEngine;

[Serializable]
public class ActiveAchievementData : ActiveObjectiveData<AchievementData>
{
    public ActiveAchievementData() { }

    public ActiveAchievementData(AchievementData achievementData) : base(achievementData) { }

    protected override IObjectiveList ObjectiveList { get { return AchievementList.Instance; } }

    public AchievementData AchievementData { get { return ObjectiveData; } }

    public override void HandleComplete()
    {
        Report();
    }

    public void Report()
    {
        Social.ReportProgress(AchievementData.key, Progress * 100.0, OnReport);
    }

    private void OnReport(bool success)
    {
    }
}
