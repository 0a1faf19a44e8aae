/*
 * Objective timing modes; Invalid is -1, so Increment is 0 and SingleRun is 1.
 */
using UnityEngine;

public enum ObjectiveTime
{
    Invalid = -1,

    Increment,
    SingleRun,
}
