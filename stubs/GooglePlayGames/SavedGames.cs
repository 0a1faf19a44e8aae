// Stand-in for Google Play Games' saved games (the members the game calls): each game is a file under Application.persistentDataPath holding its played time, description and data.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        TimeSpan TotalTimePlayed { get; }
    }

    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }

        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public struct Builder
        {
            string description;
            TimeSpan? playedTime;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = playedTime };
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void Delete(ISavedGameMetadata metadata);
    }

    // One copy per game exists here, so there is never a conflict to resolve. A commit closes the metadata it was given.
    class SavedGameClient : ISavedGameClient
    {
        class Metadata : ISavedGameMetadata
        {
            public bool IsOpen { get; set; }
            public string Filename { get; set; }
            public string Description { get; set; }
            public TimeSpan TotalTimePlayed { get; set; }
        }

        readonly bool enabled;
        readonly Func<bool> signedIn;

        public SavedGameClient(bool enabled, Func<bool> signedIn)
        {
            this.enabled = enabled;
            this.signedIn = signedIn;
        }

        static string PathOf(string filename)
        {
            string folder = Path.Combine(Application.persistentDataPath, "SavedGames");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, filename + ".sav");
        }

        SavedGameRequestStatus Check(ISavedGameMetadata metadata)
        {
            if (false == enabled)
            {
                Debug.LogError("Saved games are not enabled in the PlayGamesClientConfiguration.");
                return SavedGameRequestStatus.InternalError;
            }
            if (false == signedIn())
            {
                return SavedGameRequestStatus.AuthenticationError;
            }
            return metadata is Metadata && metadata.IsOpen ? SavedGameRequestStatus.Success : SavedGameRequestStatus.BadInputError;
        }

        static byte[] Read(string filename, Metadata metadata)
        {
            if (false == File.Exists(PathOf(filename)))
            {
                return new byte[0];
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(PathOf(filename))))
            {
                metadata.TotalTimePlayed = TimeSpan.FromSeconds(reader.ReadDouble());
                metadata.Description = reader.ReadString();
                return reader.ReadBytes(reader.ReadInt32());
            }
        }

        /// <summary>
        /// The source and resolutionStrategy arguments are ignored; in the Google Play Games plugin
        /// they pick cached or network data and decide which conflicting copy wins.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            Metadata metadata = new Metadata { IsOpen = true, Filename = filename, Description = string.Empty };
            // Only a null or empty name gives BadInputError here; the plugin also rejects a name
            // that does not match its filename pattern.
            SavedGameRequestStatus status = string.IsNullOrEmpty(filename) ? SavedGameRequestStatus.BadInputError : Check(metadata);
            if (status == SavedGameRequestStatus.Success)
            {
                Read(filename, metadata);
            }
            // The callback runs before this method returns; the plugin calls it later, on the game
            // thread.
            callback(status, status == SavedGameRequestStatus.Success ? metadata : null);
        }

        // A game that was never written reads as empty data.
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            SavedGameRequestStatus status = Check(metadata);
            completedCallback(status, status == SavedGameRequestStatus.Success ? Read(metadata.Filename, new Metadata()) : null);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = Check(metadata);
            if (status != SavedGameRequestStatus.Success || updatedBinaryData == null)
            {
                callback(status == SavedGameRequestStatus.Success ? SavedGameRequestStatus.BadInputError : status, null);
                return;
            }
            ((Metadata)metadata).IsOpen = false;
            Metadata committed = new Metadata
            {
                Filename = metadata.Filename,
                Description = updateForMetadata.UpdatedDescription ?? metadata.Description,
                TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? metadata.TotalTimePlayed
            };
            using (BinaryWriter writer = new BinaryWriter(File.Create(PathOf(committed.Filename))))
            {
                writer.Write(committed.TotalTimePlayed.TotalSeconds);
                writer.Write(committed.Description ?? string.Empty);
                writer.Write(updatedBinaryData.Length);
                writer.Write(updatedBinaryData);
            }
            callback(SavedGameRequestStatus.Success, committed);
        }

        public void Delete(ISavedGameMetadata metadata)
        {
            if (Check(metadata) == SavedGameRequestStatus.Success)
            {
                ((Metadata)metadata).IsOpen = false;
                File.Delete(PathOf(metadata.Filename));
            }
        }
    }
}
