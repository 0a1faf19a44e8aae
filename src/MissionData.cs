/*
 * A mission from the mission table: the objective plus what the player sees and earns.
 */
using System;

[Serializable]
public class MissionData : ObjectiveData
{
    public string title;
    public string description;
    public int reward;
}
