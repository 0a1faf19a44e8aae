/*
 * Kinds of fly-through: gondola, subway, truck and desert arch.
 */
using UnityEngine;

public enum FlyThroughType
{
    Gondola,
    Subway,
    Truck,
    DesertArch,
}
