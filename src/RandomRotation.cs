/*
 * Spins its object at a constant random rate. RandomRot picks each axis rate between minRot and
 * maxRot and a multiplier between minSpeed and maxSpeed. Update then rotates by rate times
 * multiplier times frame time.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour 
{

	[SerializeField] private Vector3 minRot;
    [SerializeField] private Vector3 maxRot;
    [SerializeField] private float minSpeed = 1f;
    [SerializeField] private float maxSpeed = 1f;

	private Vector3 	rot;
	private float 		speed;
	private Transform 	cachedTransform;

	private void Awake()
    {
		cachedTransform = transform;
	}

    /// <summary>
    /// On first activation OnEnable has already rolled once, so this rolls again. Each later
    /// re-enable also gets a fresh spin.
    /// </summary>
    private void Start()
    {
        RandomRot();
    }


    private void OnEnable()
    {
		RandomRot();
    }

    public void RandomRot()
    {
        rot.x = Random.Range(minRot.x, maxRot.x);
        rot.y = Random.Range(minRot.y, maxRot.y);
        rot.z = Random.Range(minRot.z, maxRot.z);
        speed = Random.Range(minSpeed, maxSpeed);
    }

	private void Update()
	{
		float timeMod = speed * Time.deltaTime;
		cachedTransform.Rotate(rot.x * timeMod, rot.y * timeMod, rot.z * timeMod);
	}	
}
