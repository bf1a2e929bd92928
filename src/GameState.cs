/*
 * Defines the game's possible states and a no-argument callback type for state changes.
 */
using UnityEngine;

public enum GameState {
	NullState,
	MainMenu,
	Playing,
	GameOver,
	Paused,
	Continue
}

public delegate void OnStateChangeHandler();
