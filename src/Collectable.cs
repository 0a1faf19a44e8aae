/*
 * Base class for pickups. On trigger contact a pickup deactivates, plays its sound, passes the
 * player to every CollectableMessage on the same object, and then calls the subclass's OnCollect.
 * While isMagnetized is set, each frame it moves toward a player who is within attraction range,
 * using the magnet effect's range and speed when a magnet is present. Awake caches the transform
 * and the optional FollowLevelCurve, Start gathers the message components, and Spawned prepares
 * the curve before OnSpawn.
 */
using UnityEngine;
using ObleDor.Audio;
using ObleDor.Core.Data;

[RequireComponent(typeof(Collider))]
public abstract class Collectable : MonoBehaviour {
	[SerializeField]
	private float raidus = 2.8f;
	[SerializeField]
	private bool allowFalling = true;
	[SerializeField]
	private bool isMagnetized = true;
	[SerializeField]
	private AudioAsset collectSfx;

	[SerializeField, HideInInspector]
	protected Collider coll;

	private PlayerEntity playerEntity;
	private FollowLevelCurve followLevelCurve;
	private bool fallingAllowed;

	protected Transform cachedTransform;
	protected CollectableMessage[] collectableMessages;

	/// <summary>
	/// The player is looked up from the scene on first access and then cached; it stays null until
	/// the scene has one.
	/// </summary>
	protected PlayerEntity PlayerEntity {
		get {
			if (null == playerEntity) {
				playerEntity = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
			}
			return playerEntity;
		}
	}

	public float Radius { get { return raidus; } }
	public Transform CachedTransform { get { return cachedTransform; } }

	void OnValidate() {
		if (null == coll) {
			coll = GetComponent<Collider>();
		}
	}

	public bool FallingAllowed {
		get { return fallingAllowed; }
		set {
			fallingAllowed = value;
			if (null != followLevelCurve) {
				// Curve following is switched off only when both this prefab's allowFalling and
				// the assigned FallingAllowed are true. If allowFalling is false, the curve is
				// always kept on.
				followLevelCurve.Toggle(allowFalling ? !fallingAllowed : true);
			}
		}
	}

	public virtual bool CanSpawn { get { return true; } }

	/// <summary>
	/// With a curve, reports the curve's base height instead of the current, possibly offset,
	/// height.
	/// </summary>
	public Vector3 BasePosition {
		get {
			if (null != followLevelCurve) {
				Vector3 result = cachedTransform.position;
				result.y = followLevelCurve.BasePosition.y;
				return result;
			}
			return cachedTransform.position;
		}
	}

	void Awake() {
		cachedTransform = transform;
		followLevelCurve = GetComponent<FollowLevelCurve>();
	}

	void Start() {
		collectableMessages = GetComponents<CollectableMessage>();
		Init();
	}

	void Update() {
		if (null != PlayerEntity && isMagnetized) {
			Vector3 point = cachedTransform.position;
			Vector3 target = playerEntity.CachedTransform.position;
			float distance = playerEntity.AttractionDistance;
			float speed = playerEntity.AttractionSpeed;
			CollectableMagnetEffect magnet = playerEntity.CollectableMagnetEffect;
			if (null != magnet && !PreventMagnetization()) {
				distance = magnet.MagnetDistance;
				speed = magnet.MagnetSpeed;
			}
			// The range is squared so it can be compared with a squared distance; a range of 3
			// compares against 9.
			distance *= distance;
			if (PhysicsUtil.DistanceSquare(point, target) <= distance) {
				if (null == followLevelCurve) {
					// The step adds the player's current speed to the attraction speed, so the
					// pickup still gains on a player who keeps moving.
					point = Vector3.MoveTowards(point, target, (playerEntity.CurrentSpeed + speed) * Time.deltaTime);
				} else {
					// Moves from the curve's base height, then lets the curve turn the new base y
					// back into the displayed height.
					point.y = followLevelCurve.BasePosition.y;
					point = Vector3.MoveTowards(point, target, (playerEntity.CurrentSpeed + speed) * Time.deltaTime);
					point.y = followLevelCurve.SetY(point.y);
				}
				cachedTransform.position = point;
			}
		}
	}

	protected virtual void Init() { }

	/// <summary>
	/// The curve is prepared before the subclass's OnSpawn runs.
	/// </summary>
	public void Spawned() {
		if (null != followLevelCurve) {
			followLevelCurve.Prep();
		}
		OnSpawn();
	}

	void OnTriggerEnter(Collider other) {
		Collect();
	}

	protected void Collect() {
		gameObject.SetActive(false);
		AudioManager.PlayAudio(collectSfx);
		for (int i = 0; i < collectableMessages.Length; i++) {
			collectableMessages[i].Collect(PlayerEntity);
		}
		OnCollect();
	}

	protected abstract void OnCollect();
	protected virtual void OnSpawn() { }

	protected virtual bool PreventMagnetization() {
		return false;
	}
}
