/*
 * Holds the ordered sections played between two specific themes and hands them out one at a time.
 * Prep rewinds the cursor, and GetNextSection returns true together with the final section, e.g.
 * with three sections the third call returns true.
 */
using UnityEngine;

namespace Generator
{
	[CreateAssetMenu(fileName = "themeTransitionData", menuName = "Generator/Theme Transition Data")]
	public class ThemeTransition : ScriptableObject
	{
		[SerializeField]
		private Theme fromTheme;
		public Theme FromTheme { get { return fromTheme; } }

		[SerializeField]
		private Theme toTheme;
		public Theme ToTheme { get { return toTheme; } }

		[SerializeField]
		private float triggerDistance = 150;
		public float TriggerDistance { get { return triggerDistance; } }

		[SerializeField]
		private BaseSection[] sections;
		public BaseSection[] Sections { get { return sections; } }
		private int currentIdx = 0;

		public void Prep()
		{
			currentIdx = 0;
		}

		public bool GetNextSection( out BaseSection section )
		{
			section = sections[ currentIdx ];
			++currentIdx;

			return currentIdx >= sections.Length;
		}
	}
}
