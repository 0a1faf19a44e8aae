/*
 * The lava run: a switch hit in one of its LavaStaticSections opens the doors with that key in its
 * LavaDoorSections that are out.
 */
namespace Generator
{
	public class LavaLevelEvent : LevelEvent
	{
		public void OpenDoor(int key)
		{
			for (int i = 0; i < spawnedSections.Count; ++i)
			{
				LavaDoorSection doorSection = spawnedSections[i] as LavaDoorSection;
				if (null != doorSection)
				{
					doorSection.OpenDoor(key);
				}
			}
		}
	}
}
