/*
 * Player effect that takes a prefab instance from the object pool and places it at the player's
 * position plus an offset, optionally as a child of the player.
 */
using UnityEngine;
using ObleDor.Core.Data;

[RequireComponent(typeof(PlayerEntity))]
public class PlayerPlayFX : PlayerEffect
{
    [SerializeField] private GameObject prefab;
    [SerializeField] private bool parentToPlayer;
    [SerializeField] private Vector3 positionOffset = Vector3.zero;

    public override void Play()
    {
        if (null != prefab)
        {
            GameObject spawned = Singleton<GameObjectPool>.Instance.Load(prefab);
            if (parentToPlayer)
                spawned.transform.SetParent(transform, false);
            
            // World position is set after parenting, so the offset holds in either case.
            spawned.transform.position = transform.position + positionOffset;
        }
    }
}
