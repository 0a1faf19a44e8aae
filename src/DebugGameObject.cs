/*
 * Hides its object on Awake, so anything that carries this component starts disabled.
 */
using UnityEngine;

public class DebugGameObject : MonoBehaviour
{
	private void Awake()
	{
		gameObject.SetActive(false);
	}
}
