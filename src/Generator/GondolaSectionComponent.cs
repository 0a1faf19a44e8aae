/*
 * Spawns a random number of pooled gondolas on a spline when the section loads and returns them on
 * unload. The gondolas' start point is set back by an estimate of how long the player will take to
 * reach the section, so they arrive near targetStartPosition when the player does. If the player
 * is locked, they are first set up motionless and restarted by a coroutine once the lock ends.
 */
using UnityEngine;
using System.Collections;
using ObleDor.Core.Data;
using Generator;
using System.Collections.Generic;

namespace Generator
{
public class GondolaSectionComponent : SectionComponent
{
	[SerializeField]
	private Spline targetSpline;
	[SerializeField]
	private GondolaObstacle gondolaPrefab;
	[SerializeField]
	private int minGondolaCount = 1;
	[SerializeField]
	private int maxGondolaCount = 3;
	[SerializeField]
	private float targetStartPosition = 0.5f;
	[SerializeField]
	private float gondolaDistance = 0.05f;
	[SerializeField, Range(0f, 1f)]
	private float speed = 0.1f;

	private List<GondolaObstacle> gondolas = new List<GondolaObstacle>();

	protected override void OnLoad()
	{

		PlayerEntity pe = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
		// The player's speed is clamped to at least 1, which avoids division by zero or a tiny
		// divisor; relative is the z gap divided by that speed.
		float playerSpeed = pe.UnmodifiedSpeed > 1f ? pe.UnmodifiedSpeed : 1f;
		float zDist = (transform.position.z - pe.CachedTransform.position.z);
		float relative = zDist / playerSpeed;

		float randomDir = Random.value < 0.5f ? 1f : -1f;

		float speedAndDirection = pe.Locked ? 0f : randomDir*speed;
		// Example: a z gap of 100 at speed 20 gives relative 5, and with speed 0.1 and direction
		// +1 the start is 0.5 - 0.5 = 0. With the player locked the speed is 0, so the start stays
		// at targetStartPosition.
		float startPosition = targetStartPosition - speedAndDirection*relative;

		// Random.Range with ints excludes its upper bound, so the +1 makes maxGondolaCount
		// reachable.
		int gondolaCount = Random.Range(minGondolaCount, maxGondolaCount+1);
		for(int i = 0; i < gondolaCount; ++i)
		{
			GondolaObstacle gondola = Singleton<GameObjectPool>.Instance.Load(gondolaPrefab);
			gondola.CachedTransform.SetParent(transform, false);
			// Each later gondola starts gondolaDistance further back against its direction of
			// travel.
			gondola.Setup(targetSpline, speedAndDirection, startPosition - i*gondolaDistance*randomDir);
			gondola.Spawned(Section);
			gondolas.Add(gondola);
		}

		if(pe.Locked)
		{
			StartCoroutine(waitForUnlock(pe, startPosition, randomDir));
		}
	}

	/// <summary>
	/// Waits at least one frame, then polls until the lock ends and gives every gondola the real
	/// speed, starting from the startPos computed while locked.
	/// </summary>
	IEnumerator waitForUnlock(PlayerEntity playerEntity, float startPos, float direction)
	{
		yield return null;

		while(playerEntity.Locked)
		{
			yield return null;
		}

		float speedAndDirection = speed*direction;

		for(int i = 0; i < gondolas.Count; ++i)
		{
			GondolaObstacle gondola = gondolas[i];
			gondola.Setup(targetSpline, speedAndDirection, startPos - i*gondolaDistance*direction);
		}
	}

	protected override void OnUnload()
	{
		for(int i = 0; i < gondolas.Count; ++i)
		{
			Singleton<GameObjectPool>.Instance.Unload(gondolas[i]);
		}

		gondolas.Clear();
	}
}
}
