/*
 * Base class for enemies: it finds the scene's player and turns contact with the player into an
 * OnHit call for subclasses.
 */
using ObleDor.Core.Data;
using UnityEngine;

public class EnemyEntity : Entity
{
	private PlayerEntity playerEntity;
	public PlayerEntity PlayerEntity
	{
		get
		{
			if (null == playerEntity)
			{
				// The lookup is repeated on every access until a player exists, and is cached
				// after that.
				playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
			}
			
			return playerEntity;
		}
		
	}

	public Vector3 PlayerPosition
	{
		get
		{
			if (null != PlayerEntity)
			{
				return PlayerEntity.CachedTransform.position;
			}
		
			// With no player, callers get the world origin.
			return Vector3.zero;
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		// Only a PlayerEntity on the collided object itself counts; one on a parent does not.
		PlayerEntity player = collision.gameObject.GetComponent<PlayerEntity>();

		if (null != player)
		{
			OnHit(collision);
		}
	}

	protected virtual void OnHit(Collision collision) { }
}
