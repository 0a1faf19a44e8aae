/*
 * Plays one of two sounds when this object's Button is clicked: activeSFXObject while the button
 * is interactable, inactiveSFXObject otherwise. An unset asset plays nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using ObleDor.Audio;

[RequireComponent(typeof(Button))]
public class PlaySFXOnClick : MonoBehaviour 
{
   [SerializeField] private ObleDor.Audio.AudioAsset activeSFXObject;
   [SerializeField] private ObleDor.Audio.AudioAsset inactiveSFXObject;

   private Button button;
	// Use this for initialization
   void Awake () 
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
	}
	
	void OnClick()
	{
		// interactable is read at click time, so the sound follows the button's current state.
		if(button.interactable)
		{
			if(null != activeSFXObject)
			{
				AudioManager.PlayAudio(activeSFXObject);
			}
		}
		else
		{
			if(null != inactiveSFXObject)
			{
				AudioManager.PlayAudio(inactiveSFXObject);
			}
		}
	}
}
