/*
 * When the player leaves this trigger, reports its configured near-miss type to the objective
 * manager.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class NearMissArea : TriggerArea
{
    #region Variables

    [SerializeField]
    private NearMissType nearMissType;
    #endregion

    protected override void OnExited()
    {
        Singleton<GameManager>.Instance.ObjectiveManager.MissionNearMiss(nearMissType);
    }
}
