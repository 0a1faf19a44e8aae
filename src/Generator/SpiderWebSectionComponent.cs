/*
 * With probability spawnChance, places a pooled spider web at the component's origin on section
 * load and returns it on unload.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public class SpiderWebSectionComponent : SectionComponent
{
	[SerializeField]
	private SpiderWebObstacle prefab;

	private SpiderWebObstacle spiderWeb;

	[SerializeField, Range(0f, 1f)]
	private float spawnChance = 1f;

	protected override void OnLoad()
	{
		// This uses <=, so a spawnChance of 1 always spawns; a missing prefab skips spawning.
		if(Random.value <= spawnChance && null != prefab)
		{
			spiderWeb = Singleton<GameObjectPool>.Instance.Load(prefab);
			spiderWeb.transform.SetParent(transform);
			spiderWeb.transform.localPosition = Vector3.zero;
			spiderWeb.transform.localRotation = Quaternion.identity;
			spiderWeb.transform.localScale = Vector3.one;
		}
	}

	protected override void OnUnload()
	{
		if(null != spiderWeb)
		{
			Singleton<GameObjectPool>.Instance.Unload(spiderWeb);
			// The reference is cleared, which lets the next load spawn a fresh web.
			spiderWeb = null;
		}
	}
	
	/// <summary>
	/// These editor helpers instantiate and destroy the web directly, outside the pool.
	/// </summary>
	[ContextMenu("Spawn")]
	private void ContextSpawn()
	{
		if(null == spiderWeb)
		{
			spiderWeb = GameObject.Instantiate(prefab);
			spiderWeb.transform.SetParent(transform);
			spiderWeb.transform.localPosition = Vector3.zero;
			spiderWeb.transform.localRotation = Quaternion.identity;
			spiderWeb.transform.localScale = Vector3.one;
		}
	}

	[ContextMenu("Despawn")]
	private void ContextDespawn()
	{
		if(null != spiderWeb)
		{
			GameObject.DestroyImmediate(spiderWeb.gameObject, false);
			spiderWeb = null;
		}
	}
}
}
