/*
 * Delegate for a turn-based match, with a flag saying whether to launch it automatically.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
