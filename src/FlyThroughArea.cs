/*
 * When the player leaves this trigger, reports its configured fly-through type to the objective
 * manager.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class FlyThroughArea : TriggerArea
{
    [SerializeField]
    private FlyThroughType flyThroughType;

    protected override void OnExited()
    {
        Singleton<GameManager>.Instance.ObjectiveManager.MissionFlyThrough(flyThroughType);
    }
}
