/*
 * Stores the save in Google Play Games saved games under fileName. Setup opens the saved-game
 * metadata with automatic conflict resolution and keeps the result in metaData. Load, save and
 * delete each fail at once if setup never produced metadata. If the metadata is no longer open,
 * they reopen it first, then call the plugin and report through the base-class callbacks.
 */
using System;

using SavedGameMetadata = GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata;

using UnityEngine;

public class GPGSaveSystem : SaveSystem
{
    /// <summary>
    /// This is the continuation for the pending open. A second OpenMetaData call before the first
    /// one answers replaces it, so only the later caller is notified.
    /// </summary>
    private Action<bool> metadataOpenedCallback;
    private SavedGameMetadata metaData;
    /// <summary>
    /// Holds the bytes and playtime between DoSave and _Save, because the write may have to wait
    /// for the metadata to reopen.
    /// </summary>
    private byte[] saveData;
    private double savePlayTime;

    protected override void DoSetup()
    {
        OpenMetaData(SetupOpenFinished);
    }

    private void SetupOpenFinished(bool success)
    {
        SetupFinished(success);
    }

    private void OpenMetaData(Action<bool> metadataOpenedCallback)
    {
        this.metadataOpenedCallback = metadataOpenedCallback;

        var savedGameClient = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;

        // ReadCacheOrNetwork allows a cached copy to be used. UseLongestPlaytime settles
        // conflicting copies in favour of the one with the most play time, which is why _Save
        // records playTime.
        savedGameClient.OpenWithAutomaticConflictResolution(fileName, GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork,
            GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OpenCallback);

    }

    private void OpenCallback(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, SavedGameMetadata metaData)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            this.metaData = metaData;
            metadataOpenedCallback(true);
        }
        else
        {
            Debug.LogError("Failed to open metadata.");
            metadataOpenedCallback(false);
        }
    }

    protected override void DoLoad()
    {
        if (metaData == null)
        {
            LoadFailed();
            return;
        }

        // A closed metadata handle is reopened before reading, and a failed reopen reports a load
        // failure.
        if (metaData.IsOpen)
        {
            _Load();
        }
        else
        {
            OpenMetaData(LoadAfterOpen);
        }
    }

    private void LoadAfterOpen(bool success)
    {
        if (success) _Load();
        else LoadFailed();
    }

    protected void _Load()
    {
        var savedGameClient = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ReadBinaryData(metaData, DataLoaded);
    }

    protected void DataLoaded(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] data)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            // Passes the raw bytes on, and the base class converts them to a string for any string
            // callback.
            LoadSuccess(data);
        }
        else
        {
            LoadFailed();
        }
    }

    protected override void DoSave(byte[] data, double playTime)
    {
        if (metaData == null)
        {
            SaveFinished(false);
            return;
        }

        saveData = data;
        savePlayTime = playTime;

        if (metaData.IsOpen)
        {
            _Save();
        }
        else
        {
            OpenMetaData(SaveAfterOpen);
        }
    }

    private void SaveAfterOpen(bool success)
    {
        if (success) _Save();
        else SaveFinished(false);
    }

    private void _Save()
    {
        var savedGameClient = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;

        var updateBuilder = new GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder();
        // Records playtime so the longest-playtime conflict rule can compare copies. The
        // description carries the local time of the save.
        updateBuilder = updateBuilder.WithUpdatedPlayedTime(TimeSpan.FromSeconds(savePlayTime)).WithUpdatedDescription("Saved game at " + DateTime.Now);

        var metadataUpdate = updateBuilder.Build();

        savedGameClient.CommitUpdate(metaData, metadataUpdate, saveData, SavedGameWritten);
    }

    private void SavedGameWritten(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, SavedGameMetadata game)
    {
        // Drops the held bytes once the write has been answered, whether or not it succeeded.
        saveData = null;
        SaveFinished(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success == status);
    }

    protected override void DoDelete()
    {
        if (metaData == null)
        {
            DeleteFinished(false);
            return;
        }

        if (metaData.IsOpen)
        {
            _Delete();
        }
        else
        {
            OpenMetaData(DeleteAfterOpen);
        }
    }

    private void DeleteAfterOpen(bool success)
    {
        if (success)_Delete();
        else DeleteFinished(false);
    }

    private void _Delete()
    {
        var savedGameClient = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;
        // The result of the delete is not awaited, so success is reported as soon as the request
        // has been made.
        savedGameClient.Delete(metaData);
        DeleteFinished(true);
    }
}
