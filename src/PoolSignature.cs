/*
 * Marks a pooled object with its source prefab; Get adds the component on demand and returns null
 * only for a null object.
 */
using UnityEngine;

public class PoolSignature : MonoBehaviour
{
	public GameObject prefab;

	public static PoolSignature Get(GameObject go)
	{
		if (null == go)
		{
			return null;
		}

		PoolSignature signature = go.GetComponent<PoolSignature>();

		if (null == signature)
		{
			signature = go.AddComponent<PoolSignature>();
		}

		return signature;
	}
}
