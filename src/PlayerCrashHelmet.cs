/*
 * Shows only the display for the current stack: a stack of 0 or 1 shows index 0, a stack of 3
 * shows index 2, and a stack past the array's end shows none.
 */
using UnityEngine;

public class PlayerCrashHelmet : MonoBehaviour
{
	[SerializeField] private GameObject[] numberDisplays;

	private void Awake()
	{
		SetStackCount(0);
	}

	public void SetStackCount(int stack)
	{
		int num = Mathf.Max(stack - 1, 0);

		for (int i = 0; i < numberDisplays.Length; i++)
		{
			numberDisplays[i].SetActive(i == num);
		}
	}
}
