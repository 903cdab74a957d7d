/*
 * Declares enumerations for animation kinds, overall game states and the five levels; holds no
 * logic.
 */
using SFML.Graphics;
using SFML.System;

public enum Animationtype
{
    Idle,
    Damaged,
    Defeated
}
enum GameState
{
    Level01,
    Level02,
    Level03,
    Level04,
    Level05,
    MainMenu,
    Cutscene,
    Credits,
    PauseMenu,
    Endscreen
}



public enum Level
{
    Level01,
    Level02,
    Level03,
    Level04,
    Level05
}
