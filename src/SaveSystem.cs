/*
 * Base class for save backends. Each public method stores the caller's callback and then calls the
 * matching Do method. The subclass later reports through SetupFinished, SaveFinished, LoadSuccess
 * or LoadFailed, or DeleteFinished, each of which calls the stored callback once and then clears it.
 * Each operation holds only one pending callback, so starting the same operation again before it
 * finishes replaces the earlier caller's callback.
 */
using System;
using System.Text;

public abstract class SaveSystem
{
	protected string fileName;
	protected Action<bool> setupCallback;
	protected Action<bool> saveCallback;
	protected Action<bool, byte[]> loadByteCallback;
	protected Action<bool, string> loadStringCallback;
	protected Action<bool> deleteCallback;

	public void Setup(string fileName, Action<bool> setupCallback)
	{
		this.fileName = fileName;
		this.setupCallback = setupCallback;
		DoSetup();
	}

    public void Save(string jsonData, double playTime, Action<bool> saveCallback)
    {
        byte[] bytes = System.Text.UTF8Encoding.UTF8.GetBytes(jsonData);
        Save(bytes, playTime, saveCallback);
    }

	public void Save(byte[] data, double playTime, Action<bool> saveCallback)
	{
		this.saveCallback = saveCallback;
		DoSave(data, playTime);
	}

	public void Load(Action<bool, byte[]> loadByteCallback)
	{
		Load(loadByteCallback, null);
	}

	public void Load(Action<bool, string> loadStringCallback)
	{
		Load(null, loadStringCallback);
	}

	/// <summary>
	/// Both callbacks may be set, and they are called in order: bytes first, then string.
	/// </summary>
	public void Load(Action<bool, byte[]> loadByteCallback, Action<bool, string> loadStringCallback)
	{
		this.loadByteCallback = loadByteCallback;
		this.loadStringCallback = loadStringCallback;
		DoLoad();
	}

	public void Delete(Action<bool> deleteCallback)
	{
		this.deleteCallback = deleteCallback;
		DoDelete();
	}

	protected void SetupFinished(bool success)
	{
		if (null != this.setupCallback)
		{
			this.setupCallback(success);
			// Cleared after the call so that a repeated report from the subclass is ignored.
			this.setupCallback = null;
		}
	}

	protected void SaveFinished(bool success)
	{
		if (null != saveCallback)
		{
			saveCallback(success);
			saveCallback = null;
		}
	}

	protected void LoadFailed()
	{
		if (null != loadByteCallback)
		{
			// On failure both forms of callback receive null data.
			loadByteCallback(false, null);
			loadByteCallback = null;
		}


		if (null != loadStringCallback)
		{
			loadStringCallback(false, null);
			loadStringCallback = null;
		}
	}

	protected void LoadSuccess(byte[] data)
	{
		if (null != loadByteCallback)
		{
			loadByteCallback(true, data);
			loadByteCallback = null;
		}


		if (null != loadStringCallback)
		{
			// Decoded as UTF-8, matching the encoding used by the string Save overload.
			string jsonData = UTF8Encoding.UTF8.GetString(data);
			loadStringCallback(true, jsonData);
			loadStringCallback = null;
		}
	}

	/// <summary>
	/// Used by backends that read text directly. It converts the text to UTF-8 bytes only when a
	/// byte callback is waiting.
	/// </summary>
	protected void LoadSuccess(string jsonData)
    {
        if (null != loadByteCallback)
        {
            byte[] bytes = UTF8Encoding.UTF8.GetBytes(jsonData);
            loadByteCallback(true, bytes);
            loadByteCallback = null;
        }
        if (null != loadStringCallback)
        {
            loadStringCallback(true, jsonData);
            loadStringCallback = null;
        }
    }

	protected void DeleteFinished(bool success)
	{
		if (null != deleteCallback)
		{
			deleteCallback(success);
			deleteCallback = null;
		}
	}

	protected abstract void DoSetup();
	protected abstract void DoSave(byte[] data, double playTime);
	protected abstract void DoLoad();
	protected abstract void DoDelete();
}
