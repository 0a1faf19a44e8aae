/*
 * Plays every child particle system whenever the pooled object is enabled, and returns the object
 * to the pool in the first frame where none of them is alive.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class ParticleGroupEmit : MonoBehaviour
{
    private ParticleSystem[] particleSystems;

    private void Awake()
    {
        // Children are collected once here, so systems added later are not played or checked.
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    private void OnEnable()
    {
        foreach (ParticleSystem ps in particleSystems)
            ps.Play();
    }

    private void Update()
    {
        bool isAlive = false;
        foreach (ParticleSystem ps in particleSystems)
        {
            if (ps.IsAlive())
            {
                isAlive = true;
                break;
            }
        }

        if (!isAlive)
            Singleton<GameObjectPool>.Instance.Unload(gameObject);
    }
}
