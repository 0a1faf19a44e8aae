// Stand-in for the Google Play Games plugin's Android bindings and native pieces that src's partial plugin files name; nothing calls their members.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public abstract class PendingResult<R> where R : Result
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public abstract class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
    {
        public abstract global::Com.Google.Android.Gms.Common.Api.Status getStatus();

        public abstract PlayerStats getPlayerStats();
    }
}

namespace GooglePlayGames
{
    internal interface TokenClient
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0,
        InternalError = 8,
        Timeout = 15
    }

    /// <summary>
    /// Only these four statuses are declared here; the plugin's ResponseStatus also has others,
    /// such as SuccessWithStale.
    /// </summary>
    public enum ResponseStatus
    {
        Success = 1,
        InternalError = -2,
        NotAuthorized = -3,
        Timeout = -5
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch
    {
    }

    public class Invitation
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}
