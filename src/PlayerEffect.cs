/*
 * Base for effects played on the player. RequireComponent makes sure the object has a
 * PlayerEntity. OnValidate, which Unity calls in the editor, caches that component from the same
 * object in a serialized field, so a built game keeps it. Subclasses implement Play.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerEntity))]
public abstract class PlayerEffect : MonoBehaviour
{
	[SerializeField] private bool isDeathEffect;
	public bool IsDeathEffect
	{
		get => isDeathEffect;
	}

	[SerializeField] [HideInInspector]
	protected PlayerEntity playerEntity;
	public PlayerEntity PlayerEntity
	{
		get => playerEntity;
	}

	protected virtual void OnValidate()
	{
		if (null == playerEntity)
		{
			playerEntity = GetComponent<PlayerEntity>();
		}
	}


	public abstract void Play();
}
