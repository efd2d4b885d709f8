/*
 * Sprite drawn in immediate mode. Enabling it registers it with the preset's parent for OnGUI
 * drawing, and DrawOnGUI then draws its texture with Graphics.DrawTexture on repaint events.
 * Unlike the mesh-based sprite, its setters store values without checking for changes. The clipped
 * screen and UV rects are cached when ScreenRect, UVRect, SetUVRect or Bounds change, so the draw
 * call only reads them.
 */
using UnityEngine;

[System.Serializable]
public class GUISpriteU : GUISprite, IOnGUIItem
{
    //
    // Fields
    //
    private GUIPreset preset;
    public Rect screenRect;
    public Rect uvRect;
    /// <summary>
    /// Mid-grey is the neutral tint for Graphics.DrawTexture, so by default the texture keeps its
    /// own colours.
    /// </summary>
    private Color color = new Color(0.5f, 0.5f, 0.5f, 1f);
    public Texture texture;
    private int drawLayer;
    private Rect bounds;
    /// <summary>
    /// Caches of the base class's clipped rects; the overridden Bounded* getters return them.
    /// </summary>
    private Rect boundedScreenRect;
    private Rect boundedUVRect;
    private bool enabled;

    //
    // Constructors
    //
    public GUISpriteU(GUIPreset preset, string id, Rect screenRect, Rect uvRect, Texture texture)
        : base(id)
    {
        this.preset = preset;
        this.screenRect = screenRect;
        this.uvRect = uvRect;
        this.texture = texture;
        drawLayer = 0;
    }

    public GUISpriteU(GUIPreset preset, string id,
                      int x, int y, int width, int height,
                      float u, float v, float uWidth, float vHeight, Texture texture)
        : this(preset, id, new Rect(x, y, width, height), new Rect(u, v, uWidth, vHeight), texture)
    {
    }
    /// <summary>
    /// Starts with a zero-size screen rect and the whole texture as its UV rect.
    /// </summary>
    public GUISpriteU(GUIPreset preset, string id, Texture texture)
        : this(preset, id, new Rect(0f, 0f, 0f, 0f), new Rect(0f, 0f, 1f, 1f), texture)
    {
    }
    public GUISpriteU(GUIPreset preset, Texture texture)
        : this(preset, "id", texture)
    {
    }

    //
    // IGUISprite implementation
    //
    public override IGUISprite Clone(string id)
    {
        // The initializer sets Bounds before Enabled, so the clone's cached clipped rects are
        // filled before it is registered. Enabled is always assigned, which either registers or
        // unregisters the clone.
        return new GUISpriteU(preset, id, screenRect, uvRect, texture) { Color = color, DrawLayer = drawLayer, Bounds = bounds, Enabled = enabled };
    }

    public override void DeInit()
    {
        Enabled = false;
    }

    public override bool Enabled
    {
        get { return enabled; }
        set
        {
            // Assigning false calls RemoveOnGUIItem; this is how DeInit takes the sprite out of
            // drawing.
            enabled = value;

            if (enabled)
                preset.Parent.AddOnGUIItem(this);
            else
                preset.Parent.RemoveOnGUIItem(this);
        }
    }

    public override Rect ScreenRect
    {
        get { return screenRect; }
        set
        {
            screenRect = value;

            // The caches are refreshed only while the sprite is bounded; when it is unbounded,
            // drawing uses screenRect and uvRect directly.
            if (IsBounded)
            {
                // The base computation is called explicitly because this class overrides the
                // Bounded* properties to return the caches.
                boundedScreenRect = base.BoundedScreenRect;
                boundedUVRect = base.BoundedUVRect;
            }
        }
    }

    public override string AtlasName
    {
        get { return texture != null ? texture.name : "null"; }
    }

    public override Rect UVRect
    {
        get { return uvRect; }
        set
        {
            uvRect = value;

            if (IsBounded)
                boundedUVRect = base.BoundedUVRect;
        }
    }
    public override void SetUVRect(float u, float v, float uWidth, float vHeight)
    {
        uvRect.x = u;
        uvRect.y = v;
        uvRect.width = uWidth;
        uvRect.height = vHeight;

        if (IsBounded)
            boundedUVRect = base.BoundedUVRect;
    }

    public override Color Color
    {
        get { return color; }

        set
        {
            color = value;
        }
    }

    public override float Alpha
    {
        get { return color.a; }

        set
        {
            color.a = value;
        }
    }

    public override int DrawLayer
    {
        get { return drawLayer; }
        set
        {
            drawLayer = value;
        }
    }

    public override Rect Bounds
    {
        get { return bounds; }
        set
        {
            if (bounds == value)
                return;

            bounds = value;

            // Recomputed even when Bounds becomes zero-size; IsBounded is then false and the
            // caches go unused.
            boundedScreenRect = base.BoundedScreenRect;
            boundedUVRect = base.BoundedUVRect;
        }
    }

    public override Rect BoundedScreenRect
    {
        get { return boundedScreenRect; }
    }

    public override Rect BoundedUVRect
    {
        get { return boundedUVRect; }
    }

    //
    // IOnGUIItem implementation
    //
    public void DrawOnGUI()
    {
        if (enabled)
        {
            if (texture != null)
            {
                // OnGUI also runs for layout and input events, and only repaint events draw
                // anything.
                if (Event.current.type == EventType.Repaint)
                {
                    bool isBounded = IsBounded;
                    // The four zero borders draw the texture stretched whole, with no border
                    // slicing.
                    Graphics.DrawTexture(isBounded ? boundedScreenRect : screenRect,
                                                 texture,
                                                 isBounded ? boundedUVRect : uvRect,                         // source rect
                                                 0,                 // left border
                                                 0,                 // right border
                                                 0,                 // top border
                                                 0,                 // bottom border
                                                 color);
                }
            }
        }
    }
}
