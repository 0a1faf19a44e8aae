/*
 * Fades a non-spatial loop in and out by the player's distance along the z axis. While the source
 * is ahead of the player, volume rises from zero at fadeInStart to full at fadeInEnd. Once the
 * source is level with or behind the player, volume is full until fadeOutStart and reaches zero at
 * fadeOutEnd. Full means master times the per-type level, read on enable.
 */
using UnityEngine;
using ObleDor.Audio;
using ObleDor.Math;

[RequireComponent(typeof(AudioSource))]
public class SecondaryEnvironmentAudio : MonoBehaviour {
	[SerializeField] private ObleDor.Audio.AudioType audioType = ObleDor.Audio.AudioType.Sfx;
	[SerializeField] private float fadeInStart = 550.0f;
	[SerializeField] private float fadeInEnd = 500.0f;
	[SerializeField] private float fadeOutStart = 50.0f;
	[SerializeField] private float fadeOutEnd = 100.0f;
	[SerializeField] private bool randomizeClipPosition = true;
	
	
	
	AudioSource cachedAudioSource;
	PlayerEntity cachedPlayer;
	float targetVolume;
	Transform cachedTransform;
	
	PlayerEntity CachedPlayer{
		get{
			if(null == cachedPlayer){
				// Looks up the player through the GameScene singleton and caches it once found.
				// Update waits until a player exists.
				cachedPlayer = ObleDor.Core.Data.Singleton<GameScene>.Instance.PlayerManager.PlayerEntity;
			}
			return cachedPlayer;
		}
	}
	
	AudioSource CachedAudioSource{
		get{
			if(null == cachedAudioSource){
				cachedAudioSource = GetComponent<AudioSource>();
			}
			return cachedAudioSource;
		}
	}
	
	
	void OnEnable(){
		targetVolume = ObleDor.Audio.AudioManager.MasterVolume * ObleDor.Audio.AudioManager.GetVolume(audioType);
		if(randomizeClipPosition){
			// Starting at a random point in the clip needs a clip assigned on the source.
			CachedAudioSource.time = UnityEngine.Random.Range(0.0f, CachedAudioSource.clip.length);
		}
		// A spatialBlend of zero makes the source 2D, so only this script shapes volume by
		// distance.
		CachedAudioSource.spatialBlend = 0.0f;
	}
	
	void Awake(){
		cachedTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(null == CachedPlayer){
			return;
		}
		if(cachedTransform.position.z > cachedPlayer.CachedTransform.position.z){
			float distance = cachedTransform.position.z - cachedPlayer.CachedTransform.position.z;
			// With the defaults, a source 525 units ahead gives InverseLerp(550, 500, 525) = 0.5,
			// which is half of targetVolume. At 600 ahead t clamps to 0, and at 400 ahead it
			// clamps to 1.
			float t = Mathf.InverseLerp(fadeInStart, fadeInEnd, distance);
			
			CachedAudioSource.volume = targetVolume * Mathf.Lerp(0f, 1f, t);
		}else{
			float distance = cachedPlayer.CachedTransform.position.z - cachedTransform.position.z;
			// With the defaults, a source 75 units behind gives t = 0.5, which is half volume. At
			// 40 behind t is 0, which is full volume.
			float t = Mathf.InverseLerp(fadeOutStart, fadeOutEnd, distance);
			
			CachedAudioSource.volume = targetVolume * Mathf.Lerp(1f, 0f, t);
		}
	}
}
