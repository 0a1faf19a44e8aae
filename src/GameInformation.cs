/*
 * The build's version and release state, read from the "GameInformation" asset in Resources.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class GameInformation : Library<GameInformation>
{
    public enum ReleaseState
    {
        Alpha,
        Beta,
        Release,
    }

    public string version;
    public ReleaseState state;
}
