/*
 * Whenever the player leaves the area, takes an instance of the prefab from the object pool and
 * places it at this object's or the player's position plus an offset.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class TriggerAreaSpawn : TriggerAreaEffect
{
    [SerializeField]
    private GameObject prefab = null;

    [SerializeField]
    private bool usePlayerPosition = false;

    [SerializeField]
    private Vector3 positionOffset = Vector3.zero;

    public override void Play()
    {
        if(null != prefab)
        {
            GameObject instance = Singleton<GameObjectPool>.Instance.Load(prefab);
            Transform useTransform = usePlayerPosition ? PlayerEntity.CachedTransform : this.transform;

            instance.transform.position = useTransform.position + positionOffset;
        }
    }
}
