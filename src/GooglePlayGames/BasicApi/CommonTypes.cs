/*
 * Shared enumerations for the games-services plugin: video capture settings, the choice of data
 * source, leaderboard queries and popup placement, plus the invitation callback type. Most members
 * carry explicit numbers, so each member converts by its number and not by its position.
 */
namespace GooglePlayGames.BasicApi
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public enum VideoCaptureMode
    {
        Unknown = -1,
        File = 0,
        Stream = 1,
    }

    public enum VideoQualityLevel
    {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }

    /// <summary>
    /// No member is 0, so default(VideoCaptureOverlayState) equals none of the named values.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }


    /// <summary>
    /// Whether to use the cached data or force data refresh.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// As the first member it is 0, which makes it the default for an unset DataSource.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    };

    /// <summary>
    /// Where to start the leaderboard list.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Numbering starts at 1, so a zeroed LeaderboardStart matches neither member.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2,
    }

    /// <summary>
    /// Which leaderboard collection. 
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2, 
    }

    /// <summary>
    /// Leaderboard time span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    };

    public enum Gravity
    {
        TOP = 48, // android.view.Gravity.TOP
        BOTTOM = 80, // android.view.Gravity.BOTTOM
        LEFT = 3, // android.view.Gravity.LEFT
        RIGHT = 5, // android.view.Gravity.RIGHT
        CENTER_HORIZONTAL = 0x01,// android.view.Gravity.CENTER_HORIZONTAL
    }

    /// <summary>
    /// Invoked with the received invitation and a flag saying whether it should be accepted
    /// automatically.
    /// </summary>
    public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
