/*
 * Nut varieties; Normal is 0 and the default for unset fields.
 */
using UnityEngine;

public enum NutType
{
    Normal,
    Gold,
    Rose,
}
