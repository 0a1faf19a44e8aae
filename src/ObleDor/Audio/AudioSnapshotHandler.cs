/*
 * Blends an AudioMixer across several snapshots by weight. currentWeights holds the blend in
 * effect. A caller stages a target by calling Prep, which copies current into nextWeights, then
 * PrepSnapshotWeight for each change. Transition then eases from current to next and commits next
 * as current when it ends. SetSnapshotWeight changes one weight and applies it at once.
 */
using UnityEngine;
using System.Collections;
using ObleDor.Math;
using UnityEngine.Audio;

namespace ObleDor.Audio
{
	public class AudioSnapshotHandler : MonoBehaviour 
	{
		[SerializeField] private AudioMixer mixer;
		[SerializeField] private AudioMixerSnapshot[] snapshots;
		/// <summary>
		/// Its length sizes all three working arrays. Index i of each weight array goes with
		/// snapshots[i] when passed to the mixer.
		/// </summary>
		[SerializeField] private float[] defaultWeights;
		
		private float[] currentWeights;
		private float[] nextWeights;
		private float[] transWeights;
		
		void Awake () 
		{
			currentWeights = new float[defaultWeights.Length];
			nextWeights = new float[defaultWeights.Length];
			transWeights = new float[defaultWeights.Length];
			for(int i = 0, count = defaultWeights.Length; i < count; ++i)
			{
				float value = defaultWeights[i];
				currentWeights[i] = value;
				nextWeights[i] = value;
				transWeights[i] = 0.0f;
			}
		}
		
		/// <summary>
		/// Applies with no fade. An unknown name changes nothing, but the weights are still
		/// re-applied.
		/// </summary>
		public void SetSnapshotWeight(string snapshotName, float weight)
		{
			int index = IndexOf(snapshotName);
			if(-1 != index)
			{
				currentWeights[index] = weight;
			}
			UpdateSnapshots(currentWeights);
		}
		
		public void Prep()
		{
			for(int i = 0, count = defaultWeights.Length; i < count; ++i)
			{
				nextWeights[i] = currentWeights[i];
			}
		}
		
		public void PrepSnapshotWeight(string snapshotName, float weight)
		{
			int index = IndexOf(snapshotName);
        	if(-1 != index)
		{
			nextWeights[index] = weight;
		}
		}
		
		/// <summary>
		/// Stopping coroutines first cancels any transition in progress, so the new one starts from
		/// currentWeights.
		/// </summary>
		public void Transition(float time, EaseType easeType)
		{
			StopAllCoroutines();
			StartCoroutine(_Transition(time, easeType));
		}
		
		private IEnumerator _Transition(float time, EaseType easeType)
		{
			float t = 0.0f;
			float r = 0.0f;
			int count = defaultWeights.Length;
			int i = 0;
			Ease.EaseFunc easeFunc = Ease.GetEaseFunction(easeType);
			UpdateSnapshots (currentWeights);
			yield return null;
			// Unscaled time lets transitions run while the game is paused. For example, time 2
			// with 0.5 s frames gives ratios at 0.25, 0.5, 0.75 and 1. A time of 0 skips the loop
			// entirely.
			while(t < time)
			{
				t += Time.unscaledDeltaTime;
				r = easeFunc(0.0f, 1.0f, t/time);
				for(i = 0; i < count; ++i)
				{
					transWeights[i] = Mathf.Lerp(currentWeights[i], nextWeights[i], r);
				}
				UpdateSnapshots(transWeights);
				yield return null;
			}
			for(i = 0; i < count; ++i)
			{
				currentWeights[i] = nextWeights[i];
			}
			UpdateSnapshots(currentWeights);
		}
		
		private void UpdateSnapshots(float[] weights)
		{
			mixer.TransitionToSnapshots(snapshots, weights, 0.0f);
		}
		
		private int IndexOf(string snapshotName)
		{
			for(int i = 0; i < snapshots.Length; ++i)
			{
				AudioMixerSnapshot snapshot = snapshots[i];
				if(snapshot.name == snapshotName)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
