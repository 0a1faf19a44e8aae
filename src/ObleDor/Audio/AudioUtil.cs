/*
 * Converts a linear 0..1 volume to decibels by squaring it first.
 */
using UnityEngine;

namespace ObleDor.Audio
{
	public static class AudioUtil
	{
		public static float VolumeLevelToDb(float volume)
		{
			volume = Mathf.Clamp01(volume);
			float db = 20.0f * Mathf.Log10(volume*volume);
			// A volume of zero gives negative infinity, which is replaced by -80.
			if(float.IsInfinity(db))
			{
				db = -80.0f;
			}
			
			return db;
		}
	}
}
