// Stand-in for Google Play Games' PlayGamesPlatform (the members the game calls): a local player who signs in at once, achievements and leaderboard scores kept in memory and logged.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        PlayGamesClientConfiguration(bool enableSavedGames)
        {
            EnableSavedGames = enableSavedGames;
        }

        public bool EnableSavedGames { get; }

        public class Builder
        {
            bool enableSavedGames;

            public Builder EnableSavedGames()
            {
                enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(enableSavedGames);
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            SavedGame = new SavedGameClient(configuration.EnableSavedGames, IsAuthenticated);
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
                }
                return instance;
            }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame { get; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            user.Authenticate(callback);
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        public void SignOut()
        {
            user.SignOut();
        }

        // Progress is a percentage; it never goes back and 100 or more unlocks the achievement.
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (false == Answerable(achievementID, callback))
            {
                return;
            }
            double kept;
            achievements.TryGetValue(achievementID, out kept);
            achievements[achievementID] = Math.Max(kept, Math.Min(progress, 100.0));
            Debug.Log("Achievement " + achievementID + ": " + achievements[achievementID] + "%" + (achievements[achievementID] >= 100.0 ? " unlocked" : string.Empty));
            callback?.Invoke(true);
        }

        /// <summary>
        /// Only achievements reported in this session are returned, kept in memory rather than
        /// loaded from Google Play Games.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(achievements.Select(a => (IAchievement)new PlayGamesAchievement { id = a.Key, percentCompleted = a.Value }).ToArray());
        }

        // A leaderboard keeps the player's best score.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (false == Answerable(board, callback))
            {
                return;
            }
            long best;
            if (false == scores.TryGetValue(board, out best) || score > best)
            {
                // Scores are kept in memory for this session only; the plugin submits them to the
                // Google Play Games service.
                scores[board] = score;
            }
            Debug.Log("Leaderboard " + board + ": score " + score + ", best " + scores[board]);
            callback?.Invoke(true);
        }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            long best;
            callback(scores.TryGetValue(leaderboardID, out best)
                ? new IScore[] { new PlayGamesScore { leaderboardID = leaderboardID, value = best } }
                : new IScore[0]);
        }

        /// <summary>
        /// Only logs the kept progress; the plugin opens its achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements UI: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
        }

        /// <summary>
        /// Only logs the kept best scores; the plugin opens its leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards UI: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }

        bool Answerable(string id, Action<bool> callback)
        {
            if (IsAuthenticated() && false == string.IsNullOrEmpty(id))
            {
                return true;
            }
            Debug.LogError("Report refused: " + (IsAuthenticated() ? "no id" : "not signed in"));
            callback?.Invoke(false);
            return false;
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        /// <summary>
        /// The player starts signed in here, where the plugin's local user is not authenticated
        /// until Authenticate succeeds.
        /// </summary>
        public bool authenticated { get; private set; } = true;

        /// <summary>
        /// Sign-in succeeds at once with no account or network, unlike the plugin, where it can
        /// fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Signed in to Google Play Games");
            callback?.Invoke(true);
        }

        internal void SignOut()
        {
            authenticated = false;
            Debug.Log("Signed out of Google Play Games");
        }
    }

    public class PlayGamesAchievement : IAchievement
    {
        public string id { get; set; }

        public double percentCompleted { get; set; }

        public bool completed
        {
            get { return percentCompleted >= 100.0; }
        }
    }

    public class PlayGamesScore : IScore
    {
        public string leaderboardID { get; set; }

        public long value { get; set; }
    }
}
