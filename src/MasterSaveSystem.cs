/*
 * A lazily created singleton that keeps one save backend per file name. Setup must be called for a
 * name before Save, Load or Delete. For an unknown name those calls only log a warning and never
 * invoke their callback. Every backend created here uses Google Play Games saved games.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MasterSaveSystem
{
	private static MasterSaveSystem instance;
	private Dictionary<string, SaveSystem> saveSystems = new Dictionary<string, SaveSystem>();

	public static MasterSaveSystem Instance
	{
		get
		{
			if (instance == null) instance = new MasterSaveSystem();
			return instance;
		}
	}

	private bool Get(string fileName, out SaveSystem saveSystem)
	{
		return saveSystems.TryGetValue(fileName, out saveSystem);
	}

	private static SaveSystem Create()
	{
		return new GPGSaveSystem();
	}

	public void Setup(string fileName, Action<bool> setupCallback)
	{
		SaveSystem saveSystem = null;
		// A second Setup for the same name logs a warning and never calls its callback, so the
		// caller must not wait on it.
		if (false == Get(fileName, out saveSystem))
		{
			saveSystem = Create();
			saveSystems.Add(fileName, saveSystem);
			saveSystem.Setup(fileName, setupCallback);
		}
		else
		{
			Debug.LogWarning("SaveSystem already exists for fileName");
		}
	}

    public void Save(string fileName, string jsonData, double playTime, Action<bool> saveCallback)
    {
        // Encodes the text as UTF-8 so that the UTF-8 decoding in SaveSystem.LoadSuccess gives back
        // the same string.
        byte[] bytes = System.Text.UTF8Encoding.UTF8.GetBytes(jsonData);
        Save(fileName, bytes, playTime, saveCallback);
    }

	public void Save(string fileName, byte[] data, double playTime, Action<bool> saveCallback)
	{
		SaveSystem saveSystem = null;
		if (Get(fileName, out saveSystem))
		{
			saveSystem.Save(data, playTime, saveCallback);
		}
		else
		{
			Debug.LogWarning("SaveSystem does NOT exist for fileName");
		}
	}

    public void Load(string fileName, Action<bool, byte[]> loadByteCallback)
    {        
        Load(fileName, loadByteCallback, null);
    }

    public void Load(string fileName, Action<bool, string> loadStringCallback)
    {
        Load(fileName, null, loadStringCallback);
    }

    /// <summary>
    /// Either callback may be null. Both are passed on, and each non-null one is called once with
    /// the result.
    /// </summary>
    public void Load(string fileName, Action<bool, byte[]> loadByteCallback, Action<bool, string> loadStringCallback)
	{
		SaveSystem saveSystem = null;
		if (Get(fileName, out saveSystem))
		{
			saveSystem.Load(loadByteCallback, loadStringCallback);
		}
		else
		{
			Debug.LogWarning("SaveSystem does NOT exist for fileName");
		}
	}

	public void Delete(string fileName, Action<bool> deleteCallback)
	{
		SaveSystem saveSystem = null;
		if (Get(fileName, out saveSystem))
		{
			saveSystem.Delete(deleteCallback);
		}
		else
		{
			Debug.LogWarning("SaveSystem does NOT exist for fileName");
		}
	}
}
