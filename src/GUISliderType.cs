using UnityEngine;

/// <summary>
/// Direction in which the slider value grows.
/// </summary>
public enum GUISliderType {

	LeftToRight, RightToLeft, TopDown, BottomUp

}
