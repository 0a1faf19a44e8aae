/*
 * The wind of a run: its sound grows louder and higher as the player flies faster.
 */
using UnityEngine;
using ObleDor.Audio;

public class WindController : MonoBehaviour
{
    [SerializeField]
    private AudioSource windSource;
    [SerializeField]
    private float minSpeed = 60f;
    [SerializeField]
    private float maxSpeed = 200f;
    [SerializeField]
    private Vector2 volumeRange = new Vector2(0.2f, 1f);
    [SerializeField]
    private Vector2 pitchRange = new Vector2(0.8f, 1.2f);

    private PlayerEntity playerEntity;
    private float volume;

    void Awake()
    {
        enabled = false;
    }

    /// <summary>
    /// Called each time play starts or resumes.
    /// </summary>
    public void Init()
    {
        playerEntity = GameScene.Instance.PlayerManager.PlayerEntity;
        volume = AudioManager.MasterVolume * AudioManager.GetVolume(ObleDor.Audio.AudioType.Ambient);
        windSource.loop = true;
        if (!windSource.isPlaying)
        {
            windSource.Play();
        }
        enabled = true;
    }

    void Update()
    {
        float t = Mathf.InverseLerp(minSpeed, maxSpeed, playerEntity.CurrentSpeed);
        windSource.volume = volume * Mathf.Lerp(volumeRange.x, volumeRange.y, t);
        windSource.pitch = Mathf.Lerp(pitchRange.x, pitchRange.y, t);
    }
}
