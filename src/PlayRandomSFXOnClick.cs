/*
 * On each click of this object's Button, plays a random sound from activeSfx if the button is
 * interactable, or from inactiveSfx otherwise, after delay seconds.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayRandomSFXOnClick : MonoBehaviour 
{
	[SerializeField] private PlayRandomSFX activeSfx;
	[SerializeField] private PlayRandomSFX inactiveSfx;
	/// <summary>
	/// Delays of 0.001 s or less play immediately.
	/// </summary>
	[SerializeField] private float delay;
	
	private Button button;
	
	void Awake () 
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
	}
	
	void OnClick()
	{
		if(button.interactable)
		{
			if(null != activeSfx)
			{
				activeSfx.Play(delay);
			}
		}
		else
		{
			if(null != inactiveSfx)
			{
				inactiveSfx.Play(delay);
			}
		}
	}
}
