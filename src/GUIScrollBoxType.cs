using UnityEngine;

/// <summary>
/// Scroll direction; Vertical is the default.
/// </summary>
public enum GUIScrollBoxType {

	Vertical, Horizontal

}
