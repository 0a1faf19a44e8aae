/*
 * Drives the owl enemy through three modes that Update runs each frame while a player exists. Init
 * places the owl at the start of the fly-in spline, lined up with the player's x, and enters
 * FlyIn. FlyIn and Attack move it along a spline while its horizontal position drifts toward the
 * player. Idle tracks the player in place until idleTime has passed, and Attack then deactivates
 * the owl once its spline ends. SetMode resets the timer and sets up the ease function, effects
 * and sound for each mode.
 */
using ObleDor.Core.Data;
using ObleDor.Math;
using UnityEngine;

public class OwlEntity : EnemyEntity
{
	[SerializeField] private PlayRandomSFX introSfx;
	
	[SerializeField] private float delay;
	public float Delay
	{
		get => delay;
	}

	[Header("Fly In")]
	[SerializeField] private float flyInTime = 1f;
	public float FlyInTime
	{
		get => flyInTime;
	}

	[SerializeField, Range(0f, 1f)] private float flyInAlignSpeed = 1f;
	[SerializeField] private Spline flyInSpline;
	[SerializeField] private EaseType flyInEase;
	[SerializeField] private bool flyInFacePlayer;
	[SerializeField] private GameObject idleEffectPrefab;

	[Header("Idle")]
	[SerializeField] private float idleTime = 2f;
	public float IdleTime
	{
		get => idleTime;
	}

	[SerializeField, Range(0f, 1f)] private float idleAlignSpeed = 0.9f;

	[Header("Attack")]
	[SerializeField] private float attackTime = 1f;
	public float AttackTime
	{
		get => attackTime;
	}

	[SerializeField, Range(0f, 1f)] private float attackAlignSpeed = 0.4f;
	[SerializeField] private Spline attackSpline;
	[SerializeField] private EaseType attackEase;
	[SerializeField] private int attackDamage = 2;
	[SerializeField] private GameObject attackEffectPrefab;
	[SerializeField] private CrashTriggerSet crashTriggers;
	[SerializeField] private PlayRandomSFX attackSfx;

	/// <summary>
	/// Public mirror of the private mode, updated every frame.
	/// </summary>
	public Mode currentMode;
	private Mode mode;
	private float currentTime;
	/// <summary>
	/// Horizontal tracking position, kept apart from the spline's own x offset.
	/// </summary>
	private float realHorizontal;
	private float nextStateTime;
	private Ease.EaseFunc flyInFunc;
	private Ease.EaseFunc attackFunc;

	private void Update()
	{
		if (null != PlayerEntity)
		{
			switch (mode)
			{
				case Mode.FlyIn: FlyIn(); break;
				case Mode.Idle: Idle(); break;
				case Mode.Attack: Attack(); break;
			}
		}

		// Runs even when there is no player, so the mirror stays current.
		currentMode = mode;
	}

	public void Init(OwlInfo owlInfo)
	{
		Vector3 position, direction;
		// Only the spline's start height, depth and direction are used; x is replaced by the
		// player's.
		flyInSpline.GetPositionDirection(0f, out position, out direction);
		position.x = PlayerPosition.x;

		realHorizontal = position.x;

		cachedTransform.position = position;
		cachedTransform.forward = direction;

		targetAnimator.SetBool("Attack", false);

		SetMode(Mode.FlyIn);

		introSfx.Play();
	}

	private void FlyIn()
	{
		if (FollowSpline(flyInSpline, flyInTime, flyInAlignSpeed, flyInFacePlayer, flyInFunc))
		{
			SetMode(Mode.Idle);
		}
	}

	private void Idle()
	{
		Vector3 position = cachedTransform.position;
		Vector3 playerPosition = PlayerPosition;

		position = Align(position, playerPosition, idleAlignSpeed);

		cachedTransform.position = position;
		realHorizontal = position.x;
		// The owl faces the player the whole time it idles.
		cachedTransform.LookAt(playerPosition);

		if (Time.time >= nextStateTime)
		{
			SetMode(Mode.Attack);
		}
	}

	private void Attack()
	{
		if (FollowSpline(attackSpline, attackTime, attackAlignSpeed, false, attackFunc))
		{
			// The owl is only deactivated here; it is not returned to the pool.
			gameObject.SetActive(false);
		}
	}

	private bool FollowSpline(Spline spline, float length, float alignSpeed, bool facePlayer, Ease.EaseFunc easeFunc)
	{
		Vector3 playerPosition = PlayerPosition;

		// The timer is reset by SetMode, so each spline starts from its beginning.
		currentTime += Time.deltaTime;
		float t = easeFunc(0f, 1f, currentTime / length);

		Vector3 position, direction;
		spline.GetPositionDirection(t, out position, out direction);

		// The spline's x is treated as an offset on top of the tracked horizontal position. For
		// example, with realHorizontal 2, spline x 0.5, player x 5, HorizontalSpeed 4, alignSpeed
		// 0.5 and deltaTime 0.1, the step is 0.2, realHorizontal becomes 2.2 and the owl is placed
		// at x 2.7.
		float oldXPosition = position.x;

		position.x = realHorizontal;
		position = Align(position, playerPosition, alignSpeed);

		realHorizontal = position.x;
		position.x += oldXPosition;

		cachedTransform.position = position;

		if (facePlayer)
		{
			cachedTransform.LookAt(playerPosition);
		}
		else
		{
			cachedTransform.forward = direction;
		}

		// The spline is done once the eased value reaches 1.
		return t >= 1f;
	}

	private Vector3 Align(Vector3 pos, Vector3 playerPos, float alignSpeed)
	{
		// The step scales with the player's horizontal speed, so an alignSpeed of 1 keeps pace
		// with the player and lower values lag behind; it never overshoots the target.
		pos.x = Mathf.MoveTowards(pos.x, playerPos.x, Mathf.Abs(PlayerEntity.HorizontalSpeed * alignSpeed) * Time.deltaTime);

		return pos;
	}

	protected override void OnHit(Collision collision)
	{
		PlayerEntity.Damage(attackDamage, collision, crashTriggers, "Owl");
	}

	public void SetMode(Mode mode)
	{
		this.mode = mode;
		// Resetting here means every mode change restarts FollowSpline's timing.
		currentTime = 0f;

		switch (mode)
		{
			case Mode.FlyIn: flyInFunc = Ease.GetEaseFunction(flyInEase); break;
			case Mode.Idle:
				nextStateTime = Time.time + idleTime;
				SpawnEffect(idleEffectPrefab); break;
			case Mode.Attack:
				attackFunc = Ease.GetEaseFunction(attackEase);
				targetAnimator.SetBool("Attack", true);
				SpawnEffect(attackEffectPrefab);
				attackSfx.Play();
				break;
		}
	}

	private void SpawnEffect(GameObject prefab)
	{
		if (null != prefab)
		{
			GameObject effect = Singleton<GameObjectPool>.Instance.Load(prefab);
			effect.transform.position = cachedTransform.position;
		}
	}

	/// <summary>
	/// FlyIn comes first, so it is also the default value of mode before Init runs.
	/// </summary>
	public enum Mode
	{
		FlyIn,
		Attack,
		Idle
	}
}
