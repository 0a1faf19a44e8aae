/*
 * Internal per-platform hooks the plugin calls to build its native configuration, create token
 * clients, load player statistics and place popups. The ReportProgress delegate types a
 * progress-reporting function that answers through a bool callback.
 */
namespace GooglePlayGames
{
    using System;
    using UnityEngine;
    using GooglePlayGames.BasicApi;

    internal delegate void ReportProgress(string id, double progress,
        Action<bool> callback);

    /// <summary>
    /// Interface for implemementation specific item.
    /// </summary>
    /// <remarks>This is intended to be internal to the plugin implementation and
    /// not intended for end users.</remarks>
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Results arrive through the callback as a status code and stats, not as a return value.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
