/*
 * Pooled single particle system that plays when enabled and returns its object to the pool once
 * the system is no longer alive.
 */
using UnityEngine;
using ObleDor.Core.Data;

[RequireComponent(typeof(ParticleSystem))]
public class SimpleParticleEmit : MonoBehaviour
{
    [SerializeField, HideInInspector] private ParticleSystem ps;

    private void OnValidate()
    {
        if (null == ps)
            ps = GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        ps.Play();
    }
    
    private void Update()
    {
        if (!ps.IsAlive())
            Singleton<GameObjectPool>.Instance.Unload(gameObject);
    }
}
