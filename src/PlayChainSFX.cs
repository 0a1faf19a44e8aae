/*
 * Plays a hit sound count times spread over time seconds. A count of one plays singleSfx once,
 * after half the time unless immediate. A count of chainPlayCount or more plays chainSfx once
 * instead. Counts in between play singleSfx repeatedly from a coroutine.
 */
using UnityEngine;
using System.Collections;
using ObleDor.Audio;

public class PlayChainSFX : MonoBehaviour {
	[SerializeField] private AudioAsset singleSfx;
	[SerializeField] private AudioAsset chainSfx;
	[SerializeField] private int chainPlayCount = 10;
	
	/// <summary>
	/// Disabling stops a chain partway through.
	/// </summary>
	void OnDisable(){
		StopAllCoroutines();
	}
	
	public void Play(int count, float time, bool immediate = false){
		if(count <= 0){
			return;
		}
		if(count >= chainPlayCount){
			ObleDor.Audio.AudioManager.PlayAudio(chainSfx);
		}else if(count == 1){
			if(immediate){
				ObleDor.Audio.AudioManager.PlayAudio(singleSfx);
			}else{
				ObleDor.Audio.AudioManager.PlayAudio(singleSfx, time*0.5f);
			}
		}else{
			if(immediate){
				// The first sound plays at once, then one every time/count seconds. For example,
				// count 4 and time 2 give sounds at 0, 0.5, 1.0 and 1.5.
				StartCoroutine(PlayChainImmediate(count, time/count));
			}else{
				// Dividing by count+1 keeps every sound inside the window. For example, count 3
				// and time 2 give sounds at 0.5, 1.0 and 1.5.
				StartCoroutine(PlayChain(count, time/(count+1)));
			}
			
		}
	}
	
	IEnumerator PlayChain(int count, float delay){
		while(count > 0){
			yield return new WaitForSeconds(delay);
			count--;
			ObleDor.Audio.AudioManager.PlayAudio(singleSfx);
		}
	}
	
	IEnumerator PlayChainImmediate(int count, float delay){
		while(count > 0){
			count--;
			ObleDor.Audio.AudioManager.PlayAudio(singleSfx);
			yield return new WaitForSeconds(delay);
		}
	}
	
}
