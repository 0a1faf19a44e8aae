/*
 * Door obstacle in a lava section that damages the player on touch, and whose animator ResetDoor
 * rewinds to the intro state while OpenDoor fires the open trigger and plays a sound.
 */
using ObleDor.Audio;

using UnityEngine;

public class LavaDoorObstacle : Obstacle
{
    [SerializeField] private Generator.LavaStaticSection section;
    [SerializeField] private int doorId;
    [SerializeField] private Animator targetAnimator;
    [SerializeField] private AudioAsset doorTriggerSfx;

    [SerializeField] private string openDoorAnim = "open";
    [SerializeField] private string introState = "Idle";

    public int DoorId { get { return doorId; } }

    protected override void OnHit(PlayerEntity playerEntity)
    {
        DamagePlayer();
    }

    public void ResetDoor()
    {
        // Rebind resets the animator's parameters before the intro state is forced, so an open
        // trigger set earlier does not leave the door open.
        targetAnimator.Rebind();
        targetAnimator.Play(introState);
    }

    public void OpenDoor()
    {
        Debug.Log("Opening: " + doorId);
        targetAnimator.SetTrigger(openDoorAnim);
        AudioManager.PlayAudio(doorTriggerSfx);
    }
}
