using UnityEngine;

/// <summary>
/// Stored as an int, in the order of the options screen.
/// </summary>
public enum ControlType {

	Buttons1, Buttons2, Tilt

}
