/*
 * On a hit, takes an instance of the prefab from the object pool. It places the instance at an
 * offset either from the player, parenting it there, or from this obstacle, without parenting.
 */
using ObleDor.Core.Data;

using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class ObstacleEffectSpawner : ObstacleMessage
{
    [SerializeField] private GameObject prefab;
    [SerializeField] private Vector3 positionOffset = Vector3.zero;
    [SerializeField] private bool parentToPlayer = true;

    protected override void OnHit(PlayerEntity playerEntity)
    {
        if(null != prefab)
        {
            var spawnObj = Singleton<GameObjectPool>.Instance.Load(prefab);
            Transform parent = parentToPlayer ? playerEntity.CachedTransform : this.transform;
            if (parentToPlayer)
                spawnObj.transform.SetParent(parent, false);
            spawnObj.transform.position = parent.position + positionOffset;
        }
    }
}
