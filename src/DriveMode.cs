using UnityEngine;

/// <summary>
/// STOP is the default and locks the wheels; FAST drives forward with more torque.
/// </summary>
public enum DriveMode {

	STOP, FORWARD, BACK, FAST

}
