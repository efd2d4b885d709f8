using UnityEngine;

/// <summary>
/// Fill direction; each name is also a GUIScalableImage.ScaleType.
/// </summary>
public enum GUIProgressBarType {

	LeftToRight, RightToLeft, TopDown, BottomUp

}
