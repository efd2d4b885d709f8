/*
 * Declares a parameterless tutorial callback delegate and the tutorial kinds: None, steering and
 * four power-ups.
 */
using UnityEngine;

public delegate void GUITutorialCallback();

public enum GUITutorialType {
	
	None = 0,
	Steerings = 1,
	PowerUpNitro = 2,
	PowerUpJump = 3,
	PowerUpFly = 4,
	PowerUpJetpack = 5
}
