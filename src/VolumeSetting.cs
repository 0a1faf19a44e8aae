/*
 * Binds one slider to an audio channel volume: Init adds the change listener, Refresh loads the
 * current volume, and each slider change goes straight to AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
using ObleDor.Audio;

public class VolumeSetting : MonoBehaviour
{
    [SerializeField]
    private Slider slider = null;

    [SerializeField]
    private ObleDor.Audio.AudioType audioType;

    public float Value { get { return slider.value; } }

    public void Init()
    {
        slider.onValueChanged.AddListener(OnSliderChanged);
    }

    public void Refresh()
    {
        slider.value = AudioManager.GetVolume(audioType);
    }

    private void OnSliderChanged(float v)
    {
        AudioManager.SetChannelVolume(audioType, v);
    }
}
