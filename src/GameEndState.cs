/*
 * Declares a game state that adds nothing to its GameState base.
 */
using UnityEngine;
using ObleDor.Core.Data;
using ObleDor;
using Svelto.Tasks.ExtraPlatforms;
using Svelto.Tasks;

public class GameEndState : GameState
{
    public GameEndState ()
    {
    }

}
