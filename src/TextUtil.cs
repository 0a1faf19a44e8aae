/*
 * Formats metres with digit grouping: 12345 gives "12,345m" under an English culture.
 */
using UnityEngine;

public static class TextUtil
{
    public static string GetDistanceString(int distance)
    {
        return string.Format("{0:N0}m", distance);
    }
}
