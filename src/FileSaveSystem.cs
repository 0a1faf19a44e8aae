/*
 * Saves to a local file named by fileName under the application directory. Every operation
 * finishes synchronously and reports through the base-class callbacks before it returns, and
 * playTime is ignored.
 */
using ObleDor.Core.IO;


public class FileSaveSystem : SaveSystem
{
    private string GetPath()
    {
        return FileIO.UseSpecificDirectory(FileIO.ApplicationDirectory(), fileName);
    }

	protected override void DoSetup()
	{
        SetupFinished(true);
	}

	protected override void DoLoad()
	{
		string jsonData;

		if (FileIO.GetTextFromFile(GetPath(), out jsonData))
		{
			LoadSuccess(jsonData);
		}
		else
		{
			LoadFailed();
		}
	}

	protected override void DoSave(byte[] data, double playTime)
	{
        FileIO.WriteToFile(GetPath(), data);
        SaveFinished(true);
	}

	protected override void DoDelete()
	{
		FileIO.DeleteFile(GetPath());
		DeleteFinished(true);
	}
}
