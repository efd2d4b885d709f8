/*
 * Base class for sprites. It declares the drawable properties that concrete sprites implement and
 * provides the clipping math they share. A sprite counts as bounded when its Bounds rect has a
 * non-zero width or height. When bounded, the visible screen rect is the intersection of
 * ScreenRect and Bounds, and the UV rect is cut down in the same proportion, so the drawn part of
 * the texture matches the clipped area.
 */
using UnityEngine;

public abstract class GUISprite : IGUISprite
{
    //
    // Fields
    //
    protected string id;

    #region IGUISprite implementation
    public abstract bool Enabled
    {
        get;
        set;
    }
    public abstract Rect ScreenRect
    {
        get;
        set;
    }
    public abstract string AtlasName
    {
        get;
    }
    public abstract Rect UVRect
    {
        get;
        set;
    }
    public abstract Color Color
    {
        get;
        set;
    }
    public abstract float Alpha
    {
        get;
        set;
    }
    public abstract int DrawLayer
    {
        get;
        set;
    }
    public abstract Rect Bounds
    {
        get;
        set;
    }
    public abstract IGUISprite Clone(string id);

    public abstract void DeInit();
    public abstract void SetUVRect(float u, float v, float uWidth, float vHeight);
    #endregion
    //
    // Constructors
    //
    protected GUISprite(string id)
    {
        this.id = id;
    }
    #region IGUISprite implementation
    public string ID
    {
        get { return id; }
    }
    /// <summary>
    /// A zero-size Bounds, which is the default, means no clipping.
    /// </summary>
    public virtual bool IsBounded
    {
        get
        {
            Rect b = Bounds;

            return b.width != 0 || b.height != 0;
        }
    }
    public virtual Rect BoundedScreenRect
    {
        get
        {
            Rect s = ScreenRect;
            Rect b = Bounds;
            //first bound 'rect'
            float xMin = Mathf.Max(s.xMin, b.xMin);
            float xMax = Mathf.Min(s.xMax, b.xMax);
            float yMin = Mathf.Max(s.yMin, b.yMin);
            float yMax = Mathf.Min(s.yMax, b.yMax);
            // When the rects don't overlap, or only touch at an edge, the result is an empty rect
            // at the origin.
            if (xMin >= xMax || yMin >= yMax)
                return new Rect(0, 0, 0, 0);

            return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
        }
    }
    public virtual Rect BoundedUVRect
    {
        get
        {
            Rect s = ScreenRect;
            Rect uv = UVRect;
            Rect b = Bounds;
            //first bound 'rect'
            float xMin = Mathf.Max(s.xMin, b.xMin);
            float xMax = Mathf.Min(s.xMax, b.xMax);
            float yMin = Mathf.Max(s.yMin, b.yMin);
            float yMax = Mathf.Min(s.yMax, b.yMax);
            if (xMin >= xMax || yMin >= yMax)
                return new Rect(0, 0, 0, 0);

            //now uv
            float newU = uv.x + Mathf.Max(0, xMin - s.xMin) * uv.width / s.width;
            float newUMax = (xMax - xMin) * uv.width / s.width;
            float newV = uv.y + (s.yMax - yMax) * uv.height / s.height;
            float newVMax = (yMax - yMin) * uv.height / s.height;
            return new Rect(newU, newV, newUMax, newVMax);
        }
    }
    #endregion
}
