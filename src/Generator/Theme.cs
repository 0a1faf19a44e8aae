/*
 * Stores one theme's settings as a shared asset and picks the next track section for the
 * generator. GetNextSection chooses between wide and normal section groups, then GetSection draws
 * randomly from the group under the caller's cursor and moves that cursor on round-robin. Whether
 * the last pick was wide is kept on the asset instance, so every caller of the same asset shares
 * it.
 */
using UnityEngine;
using ObleDor.Audio;

namespace Generator
{
	[CreateAssetMenu(fileName = "themeData", menuName = "Generator/Theme Data")]
	public class Theme : ScriptableObject
	{
		[System.Serializable]
		public class SectionGroup
		{
			public BaseSection[] sections;
		}

		[Header("Theme")]
		[SerializeField]
		private string themeName;
		public string ThemeName{ get { return themeName; } }

		[SerializeField]
		private bool isStartableTheme = true;
		public bool IsStartableTheme { get { return isStartableTheme; } }

		[SerializeField]
		private float minThemeDistance = 2000f;
		public float MinThemeDistance{ get { return minThemeDistance; } }

		[SerializeField]
		private float minThemeTime = 10f;
		public float MinThemeTime{ get { return minThemeTime; } }

		[SerializeField]
		private float maxThemeTime = 20f;
		public float MaxThemeTime{ get { return maxThemeTime; } }

		[Header("Sections")]
		[SerializeField]
		private StartSection startSection;
		public StartSection StartSection{ get { return startSection; } }

		[SerializeField]
		private SectionGroup[] sectionGroups;
		public SectionGroup[] SectionGroups{ get { return sectionGroups; } }

		[SerializeField]
		private SectionGroup[] wideSectionGroups;

		[SerializeField]
		private bool wideCanRepeat = false;

		[SerializeField]
		[Range(0.0f, 1.0f)]
		private float wideSectionFrequency = 0.2f;

		/// <summary>
		/// With wideCanRepeat off, a true value forces the next pick to be normal, so wide sections
		/// never come back to back.
		/// </summary>
		private bool wideSectionUsed = false;

		[Header("Events")]
		[SerializeField]
		private float levelEventInitialDistanceDelay = 1000f;
		public float LevelEventInitialDistanceDelay{ get { return levelEventInitialDistanceDelay; } }

		[SerializeField]
		private float levelEventDistancDelay = 500f;
		public float LevelEventDistanceDelay{ get { return levelEventDistancDelay; } }

		[SerializeField]
		private LevelEvent[] levelEvents;
		public LevelEvent[] LevelEvents{ get { return levelEvents; } }

		[Header("Environment")]
		[SerializeField]
		private Color fogColor = new Color32(188, 252, 255, 255);
		public Color FogColor{ get { return fogColor; } }

		[SerializeField]
		private float fogStart = 162;
		public float FogStart{ get { return fogStart; } }

		[SerializeField]
		private float fogEnd = 504;
		public float FogEnd{ get { return fogEnd; } }

		[SerializeField]
		private Material skybox;
		public Material Skybox { get { return skybox; } }

		[SerializeField]
		private AudioAsset ambience;
		public AudioAsset Ambience{ get { return ambience; } }

		/// <summary>
		/// Caps the retries when a drawn section's distance range excludes the current distance;
		/// the loop below can draw up to 101 times.
		/// </summary>
		private const int MaxRandom = 100;

		/// <summary>
		/// A wide draw is tried with probability wideSectionFrequency, e.g. 0.2 gives about one
		/// call in five. Wide groups allow a null result, and a miss falls back to a normal section
		/// with the wide cursor already advanced.
		/// </summary>
		public void GetNextSection(float distance, ref int sectionGroup, ref int wideSectionGroup, out BaseSection retSection)
		{
			if (!wideCanRepeat && wideSectionUsed)
			{
				retSection = GetSection(distance, ref sectionGroup, sectionGroups, false);
				wideSectionUsed = false;
			}
			else
			{
				retSection = null;

				if (0 < wideSectionGroups.Length &&	// has wide sections
					Random.value <= wideSectionFrequency)	// chance to use wide section
				{
					retSection = GetSection(distance, ref wideSectionGroup, wideSectionGroups, true);
					wideSectionUsed = true;
				}

				if (null == retSection)	// check if wide was chosen
				{
					retSection = GetSection(distance, ref sectionGroup, sectionGroups, false);
					wideSectionUsed = false;
				}
			}
		}

		/// <summary>
		/// An out-of-range cursor resets to 0, then the group is read and the cursor advances with
		/// wraparound, so with 3 groups a cursor of 2 reads group 2 and becomes 0.
		/// </summary>
		private BaseSection GetSection(float distance, ref int group, SectionGroup[] groupList, bool allowNull)
		{
			if (group < 0 || group >= groupList.Length)
			{
				group = 0;
			}

			BaseSection[] sections = groupList[ group ].sections;
			group = ( group + 1 ) % groupList.Length;

			BaseSection retValue = null;
			int count = 0;
			do
			{
				BaseSection sec = sections[ Random.Range( 0, sections.Length ) ];

				// A negative MinDistance or MaxDistance disables that bound, e.g. Min 500 with Max
				// -1 accepts any distance from 500 up.
				if ((sec.MinDistance < 0.0f ||
				     sec.MinDistance <= distance))
				{
					if ((sec.MaxDistance < 0.0f ||
						 sec.MaxDistance >= distance))
					{
						retValue = sec;
					}
				}
			} while (null == retValue &&
					 count++ < MaxRandom);

			// For normal groups the distance rule is dropped once the retries run out, and any
			// section of the group is returned after logging.
			if (null == retValue && false == allowNull)
			{
				Debug.LogError("Could not find section at distance: " + distance, this);
				retValue = sections[Random.Range(0, sections.Length)];
			}

			return retValue;
		}

		public void Preload()
		{
			for (int i = 0; i < levelEvents.Length; ++i)
			{
				levelEvents[i].Preload();
			}

			PreloadSectionGroups( ref sectionGroups );
			PreloadSectionGroups( ref wideSectionGroups );
		}

		private void PreloadSectionGroups( ref SectionGroup[] sectionGroups )
		{
			for (int i = 0; i < sectionGroups.Length; ++i)
			{
				BaseSection.PreloadSections(ref sectionGroups[i].sections);
			}
		}
	}
}
