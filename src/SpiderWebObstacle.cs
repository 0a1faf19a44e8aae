/*
 * A hit grants the player the named effect and records it with the run manager as a collected
 * powerup.
 */
using ObleDor.Core.Data;

using UnityEngine;

public class SpiderWebObstacle : CollisionObstacle
{
    [SerializeField] private string effectName;

    protected override void OnHit(PlayerEntity playerEntity)
    {
        Singleton<GameScene>.Instance.GivePlayerEffect(effectName);
        Singleton<GameManager>.Instance.RunManager.CollectPowerup(effectName);
    }
}
