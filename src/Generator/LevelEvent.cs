/*
 * A set piece that a theme lists: once rolled, GameLevelManager takes its sections, in order,
 * instead of the theme's. After the last one is spawned the generator is freed, and the event ends
 * when all of its sections have passed; only then can it be used again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Generator
{
	public class LevelEvent : MonoBehaviour
	{
		[SerializeField]
		protected BaseSection[] sections;

		[SerializeField, Range(0f, 1f)]
		protected float chance = 0.5f;

		protected GameLevelManager gameLevelManager;
		protected List<BaseSection> spawnedSections = new List<BaseSection>();
		private int nextSection;
		private bool running;

		public bool CanUse { get { return !running && 0 < sections.Length; } }

		public void Init(GameLevelManager gameLevelManager)
		{
			this.gameLevelManager = gameLevelManager;
		}

		public bool Roll()
		{
			return Random.value <= chance;
		}

		public virtual void Execute()
		{
			running = true;
			nextSection = 0;
		}

		public BaseSection GetNextSection()
		{
			return sections[nextSection++];
		}

		public virtual void ReportSectionSpawned(BaseSection section)
		{
			spawnedSections.Add(section);
			if (nextSection >= sections.Length)
			{
				gameLevelManager.FinishLevelEvent();
			}
		}

		public void ReportSectionUnspawned(BaseSection section)
		{
			spawnedSections.Remove(section);
			if (running && 0 == spawnedSections.Count && nextSection >= sections.Length)
			{
				running = false;
				gameLevelManager.EndLevelEvent();
				OnEnded();
			}
		}

		protected virtual void OnEnded()
		{
		}

		public void Preload()
		{
			BaseSection.PreloadSections(ref sections);
		}
	}
}
