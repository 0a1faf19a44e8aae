/*
 * Looks up objective data by ID, returning success and data separately.
 */
using UnityEngine;

public interface IObjectiveList
{
    bool GetObjective(int objectiveID, out ObjectiveData objectiveData);
}
