/*
 * Base for trigger volumes that react when the player's collider leaves them. Each
 * TriggerAreaEffect on the same object plays, and then the subclass's OnExited runs. Exits are
 * ignored while the player is locked. The area can follow the player's height so it stays level
 * with the player.
 */
using UnityEngine;
using ObleDor.Core.Data;

public abstract class TriggerArea: MonoBehaviour
{
    #region Variables

    private PlayerEntity playerEntity = null;
    private TriggerAreaEffect[] effects = null;

    private Transform cachedTransform = null;

    [SerializeField]
    private bool maintainY = true;
    #endregion

    #region Accessors

    public PlayerEntity PlayerEntity { get { return playerEntity; } }
    #endregion

    #region Monobehavior Events

    void Awake()
    {
        cachedTransform = transform;
        // Collected once, so effects added after Awake are not played.
        effects = GetComponents<TriggerAreaEffect>();
    }

    void Start()
    {
        playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
    }

    void Update()
    {
        if (maintainY)
        {
            // Keep the trigger area at the player's height.  The collider must be tall and encompass the player's y position.
            Vector3 triggerPosition = cachedTransform.position;
            triggerPosition.y = playerEntity.CachedTransform.position.y;
            cachedTransform.position = triggerPosition;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // GetComponentInParent also matches colliders on the player's child objects.
        PlayerEntity entity = other.GetComponentInParent<PlayerEntity>();

        if(null != entity && !entity.Locked)
        {
            for (int i = 0; i < effects.Length; i++)
            {
                effects[i].Play();
            }

            OnExited();
        }
    }
    #endregion

    protected abstract void OnExited();
}
