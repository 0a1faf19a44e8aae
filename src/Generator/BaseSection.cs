/*
 * Base component for a level section of a given size: it tracks what the section spawns and
 * answers placement and collision queries against its path items. Load attaches the level manager
 * and theme, fills every SectionSpawnPoint, notifies every SectionComponent and then calls the
 * subclass hook OnLoad; Unload runs roughly in reverse and returns tracked collectables and
 * obstacles to the GameObjectPool. Entered and Exited forward to the components and then raise
 * persistent and one-shot callbacks. The placement queries read both the section's own PathItems
 * and those of objects the spawn points created, so their answers depend on the section being
 * loaded.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public abstract class BaseSection : MonoBehaviour
{
	[SerializeField]
	protected Vector3 dimensions;
	public Vector3 Dimensions
	{
		get { return dimensions; }
	}
	public Vector3 HalfDimensions
	{
		get { return dimensions * 0.5f; }
	}

	public GameLevelManager GameLevelManager { get; private set; }
	public LevelEvent ManagedLevelEvent { get; set; }
	[SerializeField]
	protected bool allowCollectablesToSpawn = true;
	/// <summary>
	/// True only when the serialized flag allows spawning and DisableCollectableSpawning has not
	/// been set at runtime; either one can veto.
	/// </summary>
	public bool AllowCollectablesSpawn
	{
		get { return (!disableCollectableSpawning && allowCollectablesToSpawn); }
	}
	protected bool disableCollectableSpawning = false;
	public bool DisableCollectableSpawning
	{
		get { return disableCollectableSpawning; }
		set { disableCollectableSpawning = value; }
	}
	[SerializeField]
	protected bool allowFallingCollectables = true;
	public bool AllowFallingCollectables
	{
		get { return allowFallingCollectables; }
	}

	protected Theme theme;
	public Theme Theme
	{
		get { return theme; }
	}

	protected BetterList<Collectable> collectables = new BetterList<Collectable>();
	public BetterList<Collectable> Collectables
	{
		get { return collectables;}
	}

	protected BetterList<Obstacle> obstacles = new BetterList<Obstacle>();

	/// <summary>
	/// Both distance limits default to -1 unless set in the inspector; this class only exposes
	/// them.
	/// </summary>
	[SerializeField]
	protected float minDistance = -1f;
	public float MinDistance
	{
		get { return minDistance; }
	}

	[SerializeField]
	protected float maxDistance = -1f;
	public float MaxDistance
	{
		get { return maxDistance; }
	}

	[SerializeField]
	protected GameObject staticBatchRoot;

	public GameObject StaticBatchRoot
	{
		get { return staticBatchRoot; }
		set { staticBatchRoot = value; }
	}

	/// <summary>
	/// Path items found under the section at Awake; the placement and collision queries below treat
	/// each one as a circle or sphere that must stay clear.
	/// </summary>
	protected PathItem[] includedPathItems;

	protected SectionComponent[] sectionComponents;

	protected SectionSpawnPoint[] spawnPoints;

	protected Transform cachedTransform;
	public Transform CachedTransform
	{
		get { return cachedTransform; }
	}

	/// <summary>
	/// The child arrays are cached once here, and Load, Unload, Entered, Exited and the queries all
	/// use them. Section components are gathered including inactive children (the true argument),
	/// while path items and spawn points use the default search, which skips inactive ones.
	/// </summary>
	void Awake()
	{
		cachedTransform = transform;

		includedPathItems = GetComponentsInChildren<PathItem>();
		sectionComponents = GetComponentsInChildren<SectionComponent>(true);
		spawnPoints = GetComponentsInChildren<SectionSpawnPoint>();
	}

	/// <summary>
	/// Spawn points are filled before components hear SectionLoaded, so components and the subclass
	/// OnLoad run with spawned objects and their path items already in place.
	/// </summary>
	public void Load(GameLevelManager gameLevelManager, Theme theme)
	{
		GameLevelManager = gameLevelManager;
		this.theme = theme;

		for(int i = 0; i < spawnPoints.Length; ++i)
		{
			spawnPoints[i].Spawn();
		}

		for(int i = 0; i < sectionComponents.Length; ++i)
		{
			sectionComponents[i].SectionLoaded();
		}

		OnLoad();
	}

	public abstract void OnLoad();

	/// <summary>
	/// The subclass hook runs first, while spawned objects still exist; tracked collectables and
	/// obstacles are returned to the pool last and both lists are emptied.
	/// </summary>
	public void Unload()
	{
		OnUnload();

		for(int i = 0; i < spawnPoints.Length; ++i)
		{
			spawnPoints[i].Despawn();
		}

		for(int i = 0; i < sectionComponents.Length; ++i)
		{
			sectionComponents[i].SectionUnloaded();
		}

		CleanUpCollectables();
		CleanUpObstacle();
	}

	public abstract void OnUnload();

	public System.Action onEntered;
	/// <summary>
	/// The Temp variants are one-shot: each fires on the next Entered or Exited and is then set to
	/// null. The persistent delegates fire on every call.
	/// </summary>
	public System.Action onEnteredTemp;

	public System.Action onExited;
	public System.Action onExitedTemp;

	public void Entered()
	{
		for(int i = 0; i < sectionComponents.Length; ++i)
		{
			sectionComponents[i].SectionEntered();
		}
		if(null != onEntered)
		{
			onEntered();
		}
		// The persistent callback runs first; clearing the temp delegate after invoking it means a
		// handler added during that call is lost.
		if(null != onEnteredTemp)
		{
			onEnteredTemp();
			onEnteredTemp = null;
		}
	}

	public void Exited()
	{
		for(int i = 0; i < sectionComponents.Length; ++i)
		{
			sectionComponents[i].SectionExited();
		}
		if(null != onExited)
		{
			onExited();
		}
		if(null != onExitedTemp)
		{
			onExitedTemp();
			onExitedTemp = null;
		}
	}

	protected virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(transform.position, dimensions);
	}

	/// <summary>
	/// With reparent set, the collectable keeps its world position under the section. Either way it
	/// is tracked, so Unload returns it to the pool and PreventCollision can avoid it.
	/// </summary>
	public void AddCollectable(Collectable collectable, bool reparent = true)
	{
		if(reparent)
		{
			collectable.CachedTransform.SetParent(cachedTransform, true);
		}
		collectables.Add(collectable);
	}

	void CleanUpCollectables()
	{
		foreach(Collectable c in collectables)
		{
			Singleton<GameObjectPool>.Instance.Unload(c);
		}
		collectables.Clear();
	}

	public void AddObstacle(Obstacle obstacle)
	{
		obstacle.CachedTransform.SetParent(cachedTransform, true);
		obstacles.Add(obstacle);
	}

	void CleanUpObstacle()
	{
		foreach(Obstacle o in obstacles)
		{
			Singleton<GameObjectPool>.Instance.Unload(o);
		}
		obstacles.Clear();
	}

	/// <summary>
	/// Works in the XZ plane (y is dropped) and returns false as soon as the segment from p1 to p2
	/// crosses any path item, whether the item belongs to the section or to a spawned object. With
	/// no path items at all the answer is true.
	/// </summary>
	public bool CanPathBetweenPoints(Vector3 p1, Vector3 p2)
	{
		Vector2 v1 = new Vector2(p1.x, p1.z);
		Vector2 v2 = new Vector2(p2.x, p2.z);
		Vector2 startToEnd = v2 - v1;
		Vector2 startToEndDir = startToEnd.normalized;

		if(null != includedPathItems)
		{
			for(int i = 0; i < includedPathItems.Length; ++i)
			{
				PathItem item = includedPathItems[i];
				if(PhysicsUtil.SphereLineSegmentIntersect(item.Position2d, item.Radius, v1, v2, startToEnd, startToEndDir))
				{
					return false;
				}
			}
		}

		if(null != spawnPoints)
		{
			for(int i = 0; i < spawnPoints.Length; ++i)
			{
				foreach(PathItem item in spawnPoints[i].PathItems)
				{
					if(PhysicsUtil.SphereLineSegmentIntersect(item.Position2d, item.Radius, v1, v2, startToEnd, startToEndDir))
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 2D overload: compares against each item's Position2d, so pos is expected in the same
	/// flattened coordinates.
	/// </summary>
	public bool CanPlace(Vector2 pos, float radius)
	{
		if(null != includedPathItems)
		{
			for(int i = 0; i < includedPathItems.Length; ++i)
			{
				PathItem item = includedPathItems[i];
				if(PhysicsUtil.SphereSphereIntersect(item.Position2d, item.Radius, pos, radius))
				{
					return false;
				}
			}
		}

		if(null != spawnPoints)
		{
			for(int i = 0; i < spawnPoints.Length; ++i)
			{
				foreach(PathItem item in spawnPoints[i].PathItems)
				{
					if(PhysicsUtil.SphereSphereIntersect(item.Position2d, item.Radius, pos, radius))
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 3D overload: the same checks using full Position values.
	/// </summary>
	public bool CanPlace(Vector3 pos, float radius)
	{
		if(null != includedPathItems)
		{
			for(int i = 0; i < includedPathItems.Length; ++i)
			{
				PathItem item = includedPathItems[i];
				if(PhysicsUtil.SphereSphereIntersect(item.Position, item.Radius, pos, radius))
				{
					return false;
				}
			}
		}

		if(null != spawnPoints)
		{
			for(int i = 0; i < spawnPoints.Length; ++i)
			{
				foreach(PathItem item in spawnPoints[i].PathItems)
				{
					if(PhysicsUtil.SphereSphereIntersect(item.Position, item.Radius, pos, radius))
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Runs one pass: each overlapping path item, and optionally each collectable, pushes the
	/// position out in turn, and each push starts from the previous result. Nothing is rechecked
	/// afterwards, so a later push can move the point back into an earlier item.
	/// </summary>
	public Vector3 PreventCollision(Vector3 pos, float radius, bool includeCollectables)
	{
		Vector3 newPosition = pos;

		if(null != includedPathItems)
		{
			for(int i = 0; i < includedPathItems.Length; ++i)
			{
				PathItem pathItem = includedPathItems[i];
				newPosition = HandleCollision(pathItem.Position, pathItem.Radius, newPosition, radius);
			}
		}

		if(includeCollectables)
		{
			for(int i = 0; i < collectables.size; ++i)
			{
				Collectable collectable = collectables[i];
				newPosition = HandleCollision(collectable.CachedTransform.position, collectable.Radius, newPosition, radius);
			}
		}

		return newPosition;
	}

	/// <summary>
	/// When PhysicsUtil reports an overlap, the moveable sphere is placed so it just touches the
	/// stationary one along the line between their centres. Example: stationary at (0,0,0) with
	/// radius 1 and moveable at (0.5,0,0) with radius 0.5 gives direction (1,0,0) and a result of
	/// (1.5,0,0).
	/// </summary>
	Vector3 HandleCollision(Vector3 stationaryPosition, float stationaryRadius, Vector3 moveablePosition, float moveableRadius)
	{
		if(PhysicsUtil.SphereSphereIntersect(stationaryPosition, stationaryRadius, moveablePosition, moveableRadius))
		{
			Vector3 diffPos = (moveablePosition - stationaryPosition).normalized;
			// normalized gives a zero vector when the two centres coincide, so the push uses a
			// random horizontal direction instead.
			if(diffPos.sqrMagnitude < 0.1f)
			{
				diffPos = Random.insideUnitSphere;
				diffPos.y =0f;
				diffPos = diffPos.normalized;
			}
			moveablePosition = stationaryPosition + diffPos*(stationaryRadius + moveableRadius);
		}
		return moveablePosition;
	}

	/// <summary>
	/// Puts one pooled instance of each section prefab in place ahead of use.
	/// </summary>
	public static void PreloadSections(ref BaseSection[] sections)
	{
		for(int i = 0; i < sections.Length; ++i)
		{
			Singleton<GameObjectPool>.Instance.Preload<BaseSection>(sections[i], 1);
		}
	}
}
}
