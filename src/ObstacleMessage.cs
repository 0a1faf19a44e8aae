/*
 * Base class for obstacle hit reactions. Hit calls OnHit unless the player is invulnerable and
 * this component has opted out.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public abstract class ObstacleMessage : MonoBehaviour
{
    [SerializeField] private bool hitEvenIfInvulnerable = true;

    public void Hit(PlayerEntity playerEntity)
    {
        if(hitEvenIfInvulnerable || !playerEntity.IsInvulnerable)
        {
            OnHit(playerEntity);
        }
        
    }

    protected abstract void OnHit(PlayerEntity playerEntity);
}
