/*
 * Main menu game state, adding nothing to GameState.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class MainMenuGameState : GameState
{

}
