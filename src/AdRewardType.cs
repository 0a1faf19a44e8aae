/*
 * Ad reward types; Nuts is the only one.
 */
using UnityEngine;

public enum AdRewardType
{
    Nuts,
}
