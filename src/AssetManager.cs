/*
 * Wraps Resources loading in try-style methods that report success as a bool instead of throwing.
 * Each loader catches exceptions, logs the path and reason through Debugger, and returns true only
 * when the result is non-null. LoadSprite builds on LoadAsset, and Destroy forwards to Unity.
 */
using UnityEngine;
using ObleDor.Core.Debug;

public static class AssetManager
{
	
	public static bool Instantiate(string resourcePath, out GameObject retObject)
	{
		GameObject go = null;
		try
		{
			// If nothing is found at the path, Instantiate is handed null and throws, and the
			// catch turns that into a false result. A loaded object that is not a GameObject
			// becomes null through the as cast.
			go = UnityEngine.Object.Instantiate(Resources.Load(resourcePath)) as GameObject;
		}
		catch(System.Exception e)
		{
			Debugger.LogWarning("Unable to load resource: " + resourcePath);
			Debugger.LogWarning("Reason: " + e.Message);
			
			retObject = null;
			return false;
		}
		retObject = go;
		return (null != retObject);
	}
	
	public static bool Instantiate<T>(string resourcePath, out T retObject) where T : MonoBehaviour
	{
		GameObject go = null;
		try
		{
			go = UnityEngine.Object.Instantiate(Resources.Load(resourcePath)) as GameObject;
		}
		catch(System.Exception e)
		{
			Debugger.LogWarning("Unable to load resource: " + resourcePath);
			Debugger.LogWarning("Reason: " + e.Message);
			
			retObject = null;
			return false;
		}
		// Success here also needs the new object to carry a T component, so a prefab without one
		// yields false.
		retObject = go.GetComponent<T>();
		return (null != retObject);
	}
	
	public static bool LoadAsset<T>(string resourcePath, out T retObject) where T : UnityEngine.Object
	{
		T res = null;
		try
		{
			res = Resources.Load<T>(resourcePath);
		}
		catch(System.Exception e)
		{
			Debugger.LogWarning("Unable to load resource: " + resourcePath);
			Debugger.LogWarning("Reason: " + e.Message);
			
			retObject = null;
			return false;
		}
		retObject = res;
		return (null != retObject);
	}
	
	public static void Destroy(GameObject go)
	{
		UnityEngine.Object.Destroy(go);
	}

	public static bool LoadSprite(string url, out Sprite retSprite)
	{
		// A null or empty url returns false without attempting a load.
		if (!string.IsNullOrEmpty(url))
		{
			Sprite sprite = null;
			if (LoadAsset(url, out sprite))
			{
				retSprite = sprite;
				return true;
			}
		}
		retSprite = null;
		return false;
	}
}
