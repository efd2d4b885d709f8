using UnityEngine;

/// <summary>
/// How an item's rect follows the screen: Fixed keeps its authored values, Custom takes the profile's rect, the others anchor or scale it.
/// </summary>
public enum GUIPositionType {

	Fixed, Custom, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, CenterNoScale, CenterScale, CenterScreenScale, LeftBorder, RightBorder, TopBorder, BottomBorder, CenterScreenWidth, CenterScreenHeight

}
