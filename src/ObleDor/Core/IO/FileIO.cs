/*
 * Static helpers for reading and writing text and bytes on disk, loading text from Unity
 * Resources, building paths under the app's persistent data location, and deleting files or
 * folders. Read methods report failure through their bool result and hand back empty text or null
 * bytes. Write methods return nothing and only log failures through Debugger.
 */
using System.IO;
using ObleDor.Core.Debug;
using UnityEngine;

namespace ObleDor.Core.IO
{
	//*****************************************************************************************
	// Class: FileIO
	//
	// Provides static functionality for reading and writing to disk
	//*****************************************************************************************
	public static class FileIO
	{
		//*****************************************************************************************
		// Read text from a file
		// If file does not exist, empty string
		public static bool GetTextFromFile(string fileName, out string retText)
		{
			// Returns false without opening anything when the file is absent, and callers get
			// string.Empty rather than null.
			if (!File.Exists(fileName))
			{
				Debugger.LogError("File does not exist: " + fileName);
				retText = string.Empty;
				return false;
			}

			try
			{
				// Any open or read error lands in the catch, which logs and falls through to the
				// empty result.
				FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				StreamReader reader = new StreamReader(stream);
				retText = reader.ReadToEnd();
				reader.Close();
				stream.Close();

				return true;
			}
			catch (System.Exception e)
			{
				Debugger.LogError("Could not load file: " + fileName);
				Debugger.LogError("Exception: " + e.Message);
			}

			retText = string.Empty;
			return false;
		}

		/// <summary>
		/// Resources.Load returns null when no TextAsset exists at that path, so reading .text then
		/// throws and the catch returns false with empty text.
		/// </summary>
		public static bool GetTextFromResources(string fileName, out string retText)
		{
			try
			{
				TextAsset textAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
				retText = textAsset.text;
				return true;
			}
			catch (System.Exception e)
			{
				Debugger.LogError("Could not load file: " + fileName);
				Debugger.LogError("Exception: " + e.Message);
			}

			retText = string.Empty;
			return false;
		}

		//*****************************************************************************************
		// Get Bytes from a file
		// If file does not exist retBytes is null
		public static bool GetBytesFromFile(string fileName, out byte[] retBytes)
		{
			if (!File.Exists(fileName))
			{
				Debugger.LogError("File does not exist: " + fileName);
				retBytes = null;
				return false;
			}

			try
			{
				retBytes = File.ReadAllBytes(fileName);
				return true;
			}
			catch (System.Exception e)
			{
				Debugger.LogError("Could not load file: " + fileName);
				Debugger.LogError("Exception: " + e.Message);
			}

			retBytes = null;
			return false;
		}

		//*****************************************************************************************
		// Write text to a file
		// Creates or overwrites the file
		public static void WriteToFile(string fileName, string data)
		{
			// Create directory if it doesnt exist
			string directory = fileName.Substring(0, fileName.LastIndexOf('/'));
			// The path must contain a '/', because the directory is everything before the last
			// one, so 'saves/slot1.txt' gives 'saves'. A failed create is only logged, and the
			// write below still runs.
			if (!Directory.Exists(directory))
			{
				Debugger.Log("Creating directory: " + directory);
				try
				{
					Directory.CreateDirectory(directory);
				}
				catch (System.Exception e)
				{
					Debugger.LogError("Failed to create directory: " + directory);
					Debugger.LogError("Exception: " + e.Message);
				}
			}

			try
			{
				// FileMode.Create truncates an existing file, and WriteLine adds a line terminator
				// after data.
				FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
				StreamWriter writer = new StreamWriter(stream);
				writer.WriteLine(data);
				writer.Close();
				stream.Close();
			}
			catch (System.Exception e)
			{
				Debugger.LogError("Failed writing to file: " + fileName);
				Debugger.LogError("Exception: " + e.Message);
			}
		}

		//*****************************************************************************************
		// Write bytes to a file
		// Creates or overwrites the file
		public static void WriteToFile(string fileName, byte[] bytes)
		{
			// Create directory if it doesnt exist
			string directory = fileName.Substring(0, fileName.LastIndexOf('/'));
			if (!Directory.Exists(directory))
			{
				Debugger.Log("Creating directory: " + directory);
				try
				{
					Directory.CreateDirectory(directory);
				}
				catch (System.Exception e)
				{
					Debugger.LogError("Failed to create directory: " + directory);
					Debugger.LogError("Exception: " + e.Message);
				}
			}

			try
			{
				File.WriteAllBytes(fileName, bytes);
			}
			catch (System.Exception e)
			{
				Debugger.LogError("Failed writing to file: " + fileName);
				Debugger.LogError("Exception: " + e.Message);
			}
		}

		//*****************************************************************************************
		// Add application directory to the front of the file name
		public static string UseApplicationDirectory(string fileName)
		{
			return UseSpecificDirectory(ApplicationDirectory(), fileName);
		}

		//*****************************************************************************************
		// Use specific directory
		public static string UseSpecificDirectory(string directory, string fileName)
		{
			// Path.Combine returns fileName unchanged when it is already a rooted path.
			return Path.Combine(directory, fileName);
		}

		//*****************************************************************************************
		// Get the directory of the application
		public static string ApplicationDirectory()
		{
			// On Android the last folder of persistentDataPath is cut off, so a path ending
			// 'app/files' becomes one ending 'app' with no trailing slash; elsewhere a '/' is
			// appended to the full path.
			string retDir = Application.persistentDataPath;
			if (Application.platform == RuntimePlatform.Android)
			{
				retDir = retDir.Substring(0, retDir.LastIndexOf('/'));
			}
			else
			{
				retDir = retDir + '/';
			}

			return retDir;
		}

		public static void DeleteFile(string filePath)
		{
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}
		}

		//*****************************************************************************************
		// Delete directory
		public static void DeleteDirectory(string directory)
		{
			// Removes the folder and everything under it. Unlike DeleteFile there is no existence
			// check, so a missing folder makes Directory.Delete throw to the caller.
			Directory.Delete(directory, true);
		}
	}   // class FileIO
}   // namespace ObleDor.Core.IO
