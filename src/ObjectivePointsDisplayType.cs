/*
 * How objective points are displayed; Invalid is -1, so Standard is 0.
 */
using UnityEngine;

public enum ObjectivePointsDisplayType
{
    Invalid = -1,

    Standard,
    Distance,
    Time,
}
