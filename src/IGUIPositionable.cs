/*
 * Contract for objects placed by a position type, with settable screen and texture rectangles.
 */
using UnityEngine;

public interface IGUIPositionable {

    GUIPositionType PositionType { get;}
    Rect ScreenRect { get; set;}
    Rect TextureRect { get; set;}

}
