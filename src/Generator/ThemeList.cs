/*
 * Lists the themes with their allowed follow-up themes, and the transition assets between pairs of
 * themes. Init preloads every ThemeInfo, which loads its theme and sets up its weights.
 * GetRandomTheme asks the current theme's ThemeInfo for a weighted pick and otherwise takes any
 * other theme, and GetThemeTransition finds the asset for an ordered pair.
 */
using UnityEngine;

namespace Generator
{
	[CreateAssetMenu(fileName = "themeList", menuName = "Generator/Theme List")]
	public class ThemeList : ScriptableObject
	{
		[System.Serializable]
		public class ThemeInfo
		{
			public Theme theme;
			public Theme[] connections;

			private int[] weights;
			private int totalWeight;
			private int weightGain;
			private int weightLoss;

			private const int defaultWeight = 100;

			public void Preload()
			{
				theme.Preload();

				if (connections.Length > 1)
				{
					weights = new int[ connections.Length ];
					totalWeight = 0;
					for (int i = 0; i < weights.Length; ++i)
					{
						weights[ i ] = defaultWeight;
						totalWeight += defaultWeight;
					}

					// Gain and loss balance so the total stays fixed: with 3 connections gain is
					// 100/2+1 = 51 and loss is 2*51 = 102, so picking index 0 from 100,100,100
					// gives -2,151,151, still 300.
					weightGain = ( defaultWeight / ( connections.Length - 1 ) ) + 1;
					weightLoss = ( connections.Length - 1 ) * weightGain;
				}
				else
				{
					weights = null;
					totalWeight = 0;
					weightGain = 0;
					weightLoss = 0;
				}
			}

			public Theme GetNextTheme()
			{
				if (0 == connections.Length)
				{
					Debug.LogError("Theme \"" + theme.ThemeName + "\" has no valid connections!");
					return null;
				}

				if (1 == connections.Length)
				{
					return connections[0];
				}

				// runningWeight is the running sum. The first index whose sum passes the draw wins,
				// so with -2,151,151 draws 0 to 148 pick index 1.
				int randomWeight = Random.Range(0, this.totalWeight);

				int retIdx = -1;
				int runningWeight = 0;
				for (int i = 0; i < weights.Length; ++i )
				{
					runningWeight += weights[i];

					if (-1 == retIdx &&
						randomWeight < runningWeight)
					{
						retIdx = i;
						weights[i] -= weightLoss;
					}
					else
					{
						weights[i] += weightGain;
					}
				}

				if( -1 < retIdx )
				{
					return connections[retIdx];
				}
				else
				{
					return connections[Random.Range(0, connections.Length)];
				}
			}
		}

		[SerializeField]
		private ThemeInfo[] themeInfos;

		[SerializeField]
		private ThemeTransition[] transitions;

		public void Init()
		{
			for (int i = 0; i < themeInfos.Length; ++i)
			{
				themeInfos[i].Preload();
			}
		}

		public Theme GetTheme(int idx)
		{
			return themeInfos[idx % themeInfos.Length].theme;
		}

		public bool GetThemeInfo( Theme theme, out ThemeInfo themeInfo )
		{
			for (int i = 0; i < themeInfos.Length; ++i)
			{
				ThemeInfo info = themeInfos[i];
				if (info.theme == theme)
				{
					themeInfo = info;
					return true;
				}
			}

			themeInfo = null;
			return false;
		}

		public Theme GetRandomStartTheme()
		{
			int idx = 0;
			Theme retValue = null;
			do
			{
				idx = Random.Range(0, themeInfos.Length);
				retValue = GetTheme(idx);
			} while (!retValue.IsStartableTheme);

			return retValue;
		}

		public Theme GetRandomTheme( Theme current )
		{
			ThemeInfo currentInfo = null;

			Theme retValue = null;

			if (GetThemeInfo( current, out currentInfo ))
			{
				retValue = currentInfo.GetNextTheme();
			}

			// If retValue still null, select a random theme that isn't current
			if (null == retValue)
			{
				// Walks forward from a random start with wraparound and stops at the first theme
				// other than current; after a full lap without one, current itself is returned.
				int idx = Random.Range( 0, themeInfos.Length );
				int finalIdx = idx;
				do
				{
					++finalIdx;
					if( finalIdx >= themeInfos.Length )
					{
						finalIdx = 0;
					}

					retValue = GetTheme( finalIdx );
				}
				while( retValue == current && finalIdx != idx );
			}

			return retValue;
		}

		/// <summary>
		/// Pairs are ordered, so an A-to-B asset does not match a request for B to A.
		/// </summary>
		public bool GetThemeTransition( Theme current, Theme next, out ThemeTransition retTransition )
		{
			foreach( ThemeTransition transition in transitions )
			{
				if( transition.FromTheme == current &&
					transition.ToTheme == next )
				{
					retTransition = transition;
					return true;
				}
			}

			retTransition = null;
			return false;
		}
	}
}
