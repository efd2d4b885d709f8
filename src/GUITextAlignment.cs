/*
 * Nine text alignments on a three-by-three grid, numbered row by row as row*3 + column
 * (MiddleRight = 1*3 + 2 = 5), with Unknown at 9.
 */
using UnityEngine;

public enum GUITextAlignment {

    TopLeft = 0,
    TopCenter = 1,
    TopRight = 2,

    MiddleLeft = 3,
    MiddleCenter = 4,
    MiddleRight = 5,
    
    BottomLeft = 6,
    BottomCenter = 7,
    BottomRight = 8,

	Unknown = 9

}
