/*
 * When a non-null player hits the obstacle, plays the configured celebration reaction on the
 * player along with a celebration sound.
 */
using UnityEngine;

[RequireComponent(typeof(Obstacle))]
public class ObstacleCelebrationTrigger : ObstacleMessage
{
    [SerializeField] private string[] celebrationTriggers;
    [SerializeField] private PlayRandomSFX celebrationSfx;

    protected override void OnHit(PlayerEntity playerEntity)
    {
        if(null != playerEntity)
        {
            playerEntity.PlayReaction(celebrationTriggers);
            celebrationSfx.Play();
        }
        
    }
}
