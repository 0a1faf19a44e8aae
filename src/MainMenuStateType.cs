/*
 * Main menu modes: default, or the mode shown after a game ends.
 */
using UnityEngine;

public enum MainMenuStateType
{
    Default,
    EndGame,
}
