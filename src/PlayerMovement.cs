/*
 * Steers the player sideways from the summed touch axis, the standard input axis and, in VR mode,
 * head roll. Update clamps and smooths that sum, and Move turns it into an x position and the
 * animator's Horizontal value.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(PlayerEntity))]
public class PlayerMovement : MonoBehaviour
{
	[SerializeField]
	[HideInInspector]
	private PlayerEntity playerEntity;
	private float currentHorizontal = 0f;

	private GameLevelManager gameLevelManager;

	private float animatorHorizontal = 0f;

	private Transform cachedTransform;

	private void OnValidate()
	{
		if( null == playerEntity )
		{
			playerEntity = GetComponent<PlayerEntity>();
		}
	}

	private void Awake() {
		cachedTransform = transform;
	}

	// Use this for initialization
	void Start () {
		gameLevelManager = ObleDor.Core.Data.Singleton<GameScene>.Instance.GameLevelManager;
		animatorHorizontal = 0f;
	}
	
	// Update is called once per frame
	void Update () {

		float horizontal = CrossPlatformInputManager.GetAxis("Horizontal");

		horizontal += Input.GetAxis("Horizontal");

		if (GvrViewer.Exists &&
			GvrViewer.Instance.VRModeEnabled) {
			float headRoll = UnityEngine.VR.InputTracking.GetLocalRotation (UnityEngine.VR.VRNode.Head).eulerAngles.z;

			// Ugly angles to -180,180
			for (; headRoll > 180; headRoll -= 360);
			for (; headRoll < -180; headRoll += 360);

			// Roll is mapped to -180..180, 30 degrees equals full input and the sign is flipped,
			// so an eulerAngles.z of 345 becomes -15 and adds 0.5.
			horizontal -= headRoll / 30f;
		}
			
		horizontal = Mathf.Clamp(horizontal, -1f, 1f);
		currentHorizontal = Mathf.Lerp(currentHorizontal, horizontal, Time.deltaTime * 20f);

		Move ( currentHorizontal );
	}

	public void Move( float horizontal )
	{
		Vector3 position = cachedTransform.position;

		float speed = playerEntity.HorizontalSpeed;
		// HorizontalSpeed already carries the slow-time and spider web effects, and x is then
		// clamped to half the level width on each side, e.g. Area.x 10 keeps x within -5 to 5.
		position.x += speed * horizontal * Time.deltaTime;	

		float halfArea = gameLevelManager.Area.x * 0.5f;
		position.x = Mathf.Clamp(position.x, -halfArea, halfArea);
	
		animatorHorizontal = Mathf.Lerp(animatorHorizontal, horizontal, 0.1f);
		playerEntity.TargetAnimator.SetFloat("Horizontal", animatorHorizontal);

		cachedTransform.position = position;
	}
}
