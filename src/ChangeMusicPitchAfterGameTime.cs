/*
 * Once the level's GameTime reaches time, asks AudioManager to move the given music to a new pitch
 * over fadeTime, then disables itself so Update stops checking.
 */
using UnityEngine;

public class ChangeMusicPitchAfterGameTime : MonoBehaviour 
{
	[SerializeField]private ObleDor.Audio.AudioAsset musicAsset;
	[SerializeField]private float time = 10.0f;
	[SerializeField]private float fadeTime = 0.0f;
	[SerializeField]private float pitch = 1.0f;
	[SerializeField]private GameLevelManager gameLevelManager;
	
	// Update is called once per frame
	void Update () 
	{
		if(gameLevelManager.GameTime >= time)
		{
			ChangePitch();
			enabled = false;
		}
	}
	
	/// <summary>
	/// Can be called directly, which skips the game-time check.
	/// </summary>
	public void ChangePitch()
	{
		ObleDor.Audio.AudioManager.ChangeMusicPitch(musicAsset, pitch, fadeTime);
	}
}
