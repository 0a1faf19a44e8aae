/*
 * Abstract Unity obstacle that reacts only to the first player collision after each enable. It
 * records that collision, then calls the subclass's OnHit and plays the hit sound unless the
 * player is invulnerable and hitEvenIfInvulnerable is off. It notifies every ObstacleMessage on
 * the object either way. Subclasses call DamagePlayer, which passes on the recorded collision and
 * calls OnDeath when Damage returns true.
 */
using UnityEngine;
using ObleDor.Core.Data;
using ObleDor.Audio;

public abstract class Obstacle : MonoBehaviour
{
	[HideInInspector, SerializeField]
	protected Collider coll;
	[SerializeField]
	private AudioAsset playerHitSfx;
	[SerializeField]
	private CrashTriggerSet crashTriggers;
	[SerializeField]
	private bool hitEvenIfInvulnerable;
	[SerializeField]
	private int damage = 1;
	[SerializeField]
	private string obstacleName;

	PlayerEntity playerEntity;
	/// <summary>
	/// Stays set after a player hit until OnEnable clears it.
	/// </summary>
	Collision playerCollisionData;
	protected Transform cachedTransform;

	protected abstract void OnHit(PlayerEntity playerEntity);

	protected PlayerEntity PlayerEntity
	{
		get
		{
			if (null == playerEntity)
			{
				playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
			}

			return playerEntity;
		}
	}

	public Transform CachedTransform { get { return cachedTransform; } }

	void Awake()
	{
		cachedTransform = transform;
	}

	void Start()
	{
		if (string.IsNullOrEmpty(obstacleName))
		{
			obstacleName = string.Format("<{0}>", name);
			Debug.LogError(string.Format("Obstacle with missing name: {0}", name), this);
		}
	}

	void OnValidate()
	{
		if (null == coll)
		{
			coll = GetComponent<Collider>();
		}
	}

	void OnEnable()
	{
		playerCollisionData = null;
	}

    void OnCollisionEnter(Collision collision)
    {
		// After a player hit, every later collision, OnEnter included, is ignored until the object
		// is re-enabled.
		if (null != playerCollisionData)
		{
			return;
		}

		PlayerEntity player = collision.gameObject.GetComponent<PlayerEntity>();
		if (null != player)
		{
			playerCollisionData = collision;

			if (!player.IsInvulnerable || hitEvenIfInvulnerable)
			{
				OnHit(player);
				AudioManager.PlayAudio(playerHitSfx);
			}

			ObstacleMessage[] messages = GetComponents<ObstacleMessage>();
			for (int i = 0; i < messages.Length; i++)
			{
				messages[i].Hit(player);
			}
		}

		OnEnter(collision);
    }

	protected virtual void OnEnter(Collision collision)
	{
	}

	/// <summary>
	/// Sends the collision recorded in OnCollisionEnter, which is null before any player hit.
	/// </summary>
	protected void DamagePlayer()
	{
		if (PlayerEntity.Damage(damage, playerCollisionData, crashTriggers, obstacleName))
		{
			OnDeath();
		}
	}

	protected virtual void OnDeath()
	{
	}
}
