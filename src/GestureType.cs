/*
 * Gesture directions with explicit values, where None at 0 means no gesture.
 */
using UnityEngine;

public enum GestureType {
	
    None = 0,
    Left = 1,
    Right = 2,
    Up = 3,
	Down = 4
}
