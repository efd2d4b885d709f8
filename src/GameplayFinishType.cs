/*
 * Ways a gameplay session can end, with explicit values and 0 as the unknown default.
 */
using UnityEngine;

public enum GameplayFinishType {

	Unkown = 0,
	Success = 1,
	CarDestroyed = 2,
	OutOfTime = 3,
	RaceLost = 4,
	ItemsNotCollected = 5,
	TricksNotPerformed = 6

}
