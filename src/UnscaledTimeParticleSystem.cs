/*
 * Keeps a particle system animating while the game is paused by stepping it by hand with unscaled
 * time.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledTimeParticleSystem : MonoBehaviour{ 

	private ParticleSystem ps;

    private void Awake () {
        ps = GetComponent<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update () {
		// Below a time scale of 0.01 the normal update barely advances, so Simulate adds the real
		// frame time, including children and without restarting.
		if(Time.timeScale < 0.01f){
			ps.Simulate(Time.unscaledDeltaTime, true, false);
		}
	}

}
