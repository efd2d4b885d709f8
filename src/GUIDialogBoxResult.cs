using UnityEngine;

/// <summary>
/// The button that closed a dialog box.
/// </summary>
public enum GUIDialogBoxResult {

	Yes, No, Autopilot

}
