/*
 * An achievement from the achievement table: the objective plus its Play Games achievement id.
 */
using System;

[Serializable]
public class AchievementData : ObjectiveData
{
    public string key;
}
