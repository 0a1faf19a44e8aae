/*
 * Switch in a lava section that fires when any collider enters its trigger. It asks its section to
 * open the door matching key, plays a sound, shows a hit state and makes the player celebrate. The
 * hit state uses the Animator bool if one is assigned, otherwise the legacy Animation clip,
 * otherwise the switch deactivates itself. Reenable reactivates the switch and undoes whichever of
 * these visuals was used.
 */
using UnityEngine;

using ObleDor.Audio;
using ObleDor.Core.Data;

public class LavaSwitchObstacle : MonoBehaviour
{
    [SerializeField] private Generator.LavaStaticSection section;
    [SerializeField] private int key;
    [SerializeField] private Animator targetAnimator;
    [SerializeField] private string hitBool;
    
    [SerializeField] private Animation targetAnimation;
    [SerializeField] private string hitAnimation;
    [SerializeField] private string idleAnimation;

    [SerializeField] private AudioAsset lavaSwitchSfx;

    [SerializeField] private string[] celebrationTriggers;
    [SerializeField] private PlayRandomSFX celebrationSfx;
    private PlayerEntity playerEntity;
    /// <summary>
    /// The player is looked up from the game scene's player manager on first access and cached; the
    /// lookup repeats while the result is still null.
    /// </summary>
    protected PlayerEntity PlayerEntity
    {
        get
        {
            if(null == playerEntity)
            {
                playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
            }
            return playerEntity;
        }
    }

    public void Reenable()
    {
        gameObject.SetActive(true);

        if(null != targetAnimator)
        {
            targetAnimator.SetBool(hitBool, false);
        }
        else if(null != targetAnimation)
        {
            targetAnimation.Play(idleAnimation);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        // Without a section nothing happens at all, so an unassigned switch gives no sound,
        // animation or celebration.
        if(null != section)
        {
            Debug.Log("Open door: " + key);
            section.OpenDoor(key);
            AudioManager.PlayAudio(lavaSwitchSfx);

            if (null != targetAnimator)
            {
                targetAnimator.SetBool(hitBool, true);
            }
            else if(null != targetAnimation)
            {
                targetAnimation.Play(hitAnimation);
            }
            else
            {
                gameObject.SetActive(false);
            }

            if(null != PlayerEntity)
            {
                PlayerEntity.PlayReaction(celebrationTriggers);
                celebrationSfx.Play();
            }
        }
    }
}
