/*
 * Leaderboard choices: distance or nuts.
 */
using UnityEngine;

public enum LeaderboardType
{
    Distance,
    Nuts,
}
