/*
 * Draws debug shapes with Debug.DrawLine: a three-axis cross around a point, and a rectangle laid
 * on a transform's local ground plane. The overloads without a color use red.
 */
using UnityEngine;

public class DebugUtils : MonoBehaviour 
{

    static Color defaultColor = Color.red;
    public static void DrawCross(Vector3 pos, float size, Color color)
    {
        Debug.DrawLine(pos - Vector3.right * size, pos + Vector3.right * size, color);
        Debug.DrawLine(pos - Vector3.up * size, pos + Vector3.up * size, color);
        Debug.DrawLine(pos - Vector3.forward * size, pos + Vector3.forward * size, color);
    }
    public static void DrawCross(Vector3 pos, float size)
    {
        DrawCross(pos, size, defaultColor);
    }

    public static void DrawRect(Rect r, Transform t, Color color)
    {
        // The rect's x and y become local x and z at height zero, and TransformPoint then carries
        // each corner into world space. As a result, the outline follows the transform's position,
        // rotation and scale.
        Vector3 tl = t.TransformPoint(new Vector3(r.xMin, 0, r.yMin));
        Vector3 bl = t.TransformPoint(new Vector3(r.xMin, 0, r.yMax));
        Vector3 br = t.TransformPoint(new Vector3(r.xMax, 0, r.yMax));
        Vector3 tr = t.TransformPoint(new Vector3(r.xMax, 0, r.yMin));

        Debug.DrawLine(tl, bl, color);
        Debug.DrawLine(bl, br, color);
        Debug.DrawLine(br, tr, color);
        Debug.DrawLine(tr, tl, color);
    }
    public static void DrawRect(Rect r, Transform t)
    {
        DrawRect(r, t, defaultColor);
    }


    public static void DrawRect(Rect r, Color color)
    {
	}
	public static void DrawRect(Rect r)
    {
    }

}
