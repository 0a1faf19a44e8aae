/*
 * A static section whose doors are reset on load and opened by id.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public class LavaDoorSection : StaticSection
{
	[SerializeField]
	private LavaDoorObstacle[] doors;
	
	public override void OnLoad()
	{
		base.OnLoad();
		
		for(int i = 0; i < doors.Length; ++i)
		{
			LavaDoorObstacle door = doors[i];
			door.ResetDoor();
		}
	}

	/// <summary>
	/// Opens every door whose DoorId equals key, so doors that share an id open together.
	/// </summary>
	public void OpenDoor(int key)
	{
		for(int i = 0; i < doors.Length; ++i)
		{
			LavaDoorObstacle door = doors[i];
			if(door.DoorId == key)
			{
				door.OpenDoor();
			}
		}
	}
}
}
