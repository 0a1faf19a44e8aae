/*
 * Spawns a random convoy of pooled vehicles on a spline when its section loads, and returns them
 * on unload. As with the gondolas, the start is set back by the player's estimated time to reach
 * the section, here at a random speed. All vehicles share one speed and one random spacing.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;
using System.Collections.Generic;

namespace Generator
{
public class VehicleSectionComponent : SectionComponent
{
	[SerializeField]
	private Spline targetSpline;
	[SerializeField]
	private VehicleObstacle[] vehiclePrefabs;
	[SerializeField]
	private int minVehicleCount = 1;
	[SerializeField]
	private int maxVehicleCount = 3;
	[SerializeField]
	private float minTargetStartPosition = 0.5f;
	[SerializeField]
	private float maxTargetStartPosition = 0.5f;
	[SerializeField, Range(0f, 1f)]
	private float minDistanceBetweenVehicles = 0.1f;
	[SerializeField, Range(0f, 1f)]
	private float maxDistanceBetweenVehicles = 0.2f;
	[SerializeField, Range(0f, 1f)]
	private float minSpeed = 0.025f;
	[SerializeField, Range(0f, 1f)]
	private float maxSpeed = 0.05f;

	private List<VehicleObstacle> vehicles = new List<VehicleObstacle>();

	protected override void OnLoad()
	{
		PlayerEntity pe = Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
		// The player's speed is clamped to at least 1 before dividing, so relative is the z gap
		// per unit of speed.
		float playerSpeed = pe.UnmodifiedSpeed > 1f ? pe.UnmodifiedSpeed : 1f;
		float zDist = (transform.position.z - pe.CachedTransform.position.z);
		float relative = zDist / playerSpeed;

		float speed = Random.Range(minSpeed, maxSpeed);
		float targetStart = Random.Range(minTargetStartPosition, maxTargetStartPosition);
		// Example: a z gap of 60 at player speed 20 gives relative 3, and speed 0.05 with
		// targetStart 0.5 gives a start of 0.35.
		float startPosition = targetStart - speed*relative;
		float distanceBetween = Random.Range(minDistanceBetweenVehicles, maxDistanceBetweenVehicles);

		// The +1 makes maxVehicleCount inclusive, because the integer Random.Range excludes its
		// upper bound.
		int vehicleCount = Random.Range(minVehicleCount, maxVehicleCount+1);
		for(int i = 0; i < vehicleCount; ++i)
		{
			VehicleObstacle vo = Singleton<GameObjectPool>.Instance.Load(GetPrefab());
			vo.CachedTransform.SetParent(transform, false);
			// Each following vehicle starts distanceBetween further back along the spline.
			vo.Setup(targetSpline, speed, startPosition - i*distanceBetween);
			vehicles.Add(vo);
		}
	}

	/// <summary>
	/// Picks a prefab uniformly; vehiclePrefabs must not be empty.
	/// </summary>
	protected VehicleObstacle GetPrefab()
	{
		return vehiclePrefabs[Random.Range(0, vehiclePrefabs.Length)];
	}

	protected override void OnUnload()
	{
		for(int i = 0; i < vehicles.Count; ++i)
		{
			Singleton<GameObjectPool>.Instance.Unload(vehicles[i]);
		}

		vehicles.Clear();
	}
}
}
