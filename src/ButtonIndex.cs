using UnityEngine;

/// <summary>
/// The buttons of the world screen.
/// </summary>
public enum ButtonIndex {

	INFO, JOB, GARAGE, RACE, NEWS, OPTIONS

}
