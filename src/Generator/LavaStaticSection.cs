/*
 * A static section that re-enables its switches on load and passes door requests to its level
 * event.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public class LavaStaticSection : StaticSection
{
	[SerializeField]
	private LavaSwitchObstacle[] switches;
	
	public override void OnLoad()
	{
		base.OnLoad();
		
		for(int i = 0; i < switches.Length; ++i)
		{
			LavaSwitchObstacle lso = switches[i];
			lso.Reenable();
		}
	}

	/// <summary>
	/// Does nothing unless ManagedLevelEvent is a LavaLevelEvent.
	/// </summary>
	public void OpenDoor(int key)
	{
		LavaLevelEvent lle = ManagedLevelEvent as LavaLevelEvent;
		if(null != lle)
		{
			lle.OpenDoor(key);
		}
	}
}
}
