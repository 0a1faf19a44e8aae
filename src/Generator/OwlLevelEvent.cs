/*
 * The owl attack: one OwlInfo slot per owl prefab. Each owl comes its Delay seconds after the
 * player enters the event's first section, and again that long after each attack, until it has
 * made its attacks. The owls go back to the pool when the event ends.
 */
using UnityEngine;

namespace Generator
{
	public class OwlLevelEvent : LevelEvent
	{
		[SerializeField]
		private OwlEntity[] owlPrefabs;

		[SerializeField]
		private int attacks = 1;

		private OwlInfo[] owls = new OwlInfo[0];

		public override void Execute()
		{
			base.Execute();
			Despawn();

			owls = new OwlInfo[owlPrefabs.Length];
			for (int i = 0; i < owls.Length; ++i)
			{
				owls[i] = new OwlInfo(attacks, owlPrefabs[i].Delay, owlPrefabs[i]);
			}
		}

		public override void ReportSectionSpawned(BaseSection section)
		{
			if (0 == spawnedSections.Count)
			{
				section.onEnteredTemp += Begin;
			}
			base.ReportSectionSpawned(section);
		}

		private void Begin()
		{
			for (int i = 0; i < owls.Length; ++i)
			{
				owls[i].spawnTime = Time.time + owls[i].delay;
			}
		}

		void Update()
		{
			for (int i = 0; i < owls.Length; ++i)
			{
				OwlInfo owl = owls[i];
				if (null != owl.entity && !owl.entity.gameObject.activeSelf)
				{
					// The owl hides itself when its attack is over.
					owl.Despawn();
					owl.spawnTime = (0 < owl.attacks) ? Time.time + owl.delay : -1f;
				}
				else if (owl.CanSpawn())
				{
					owl.SpawnOwl();
					--owl.attacks;
				}
			}
		}

		protected override void OnEnded()
		{
			Despawn();
		}

		void OnDestroy()
		{
			Despawn();
		}

		private void Despawn()
		{
			for (int i = 0; i < owls.Length; ++i)
			{
				owls[i].Despawn();
				owls[i].spawnTime = -1f;
			}
		}
	}
}
