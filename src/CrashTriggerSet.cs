/*
 * Holds the animator trigger names for crashes at the center, left and right, and merges a default
 * set with a custom one. GetTrigger starts from the default names, lets each non-empty custom name
 * replace its own slot, then returns the name for the requested position.
 */
using System;
using UnityEngine;

[Serializable]
public class CrashTriggerSet
{
    [SerializeField] private string crashCenter;
    [SerializeField] private string crashLeft;
    [SerializeField] private string crashRight;

    public string CrashCenter => crashCenter;
    public string CrashLeft => crashLeft;
    public string CrashRight => crashRight;

    public enum Position
    {
        Center,
        Left,
        Right,
    }

    public static string GetTrigger(CrashTriggerSet defaultTriggers, CrashTriggerSet customTriggers,
        Position position)
    {
        // If both sets are null, the result is an empty string.
        string center = string.Empty;
        string left = string.Empty;
        string right = string.Empty;

        if (null != defaultTriggers)
        {
            center = defaultTriggers.crashCenter;
            left = defaultTriggers.crashLeft;
            right = defaultTriggers.crashRight;
        }

        if (null != customTriggers)
        {
            // A custom set that fills in only crashLeft overrides left and keeps the default
            // center and right.
            if (!string.IsNullOrEmpty(customTriggers.crashCenter))
                center = customTriggers.crashCenter;

            if (!string.IsNullOrEmpty(customTriggers.crashLeft))
                left = customTriggers.crashLeft;

            if (!string.IsNullOrEmpty(customTriggers.crashRight))
                right = customTriggers.crashRight;
        }

        switch (position)
        {
            case Position.Center: return center;
            case Position.Left: return left;
            case Position.Right: return right;
        }

        // Reached only for a Position value outside the three named ones.
        return string.Empty;
    }
}
