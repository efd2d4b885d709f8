/*
 * Sprite drawn through a shared sprite-mesh manager. While enabled it holds one mesh slot from
 * that manager; while disabled it holds none. Every setter returns early when the value hasn't
 * changed, then pushes only the affected data to the slot: vertices for position and draw layer,
 * UVs for the texture rect, and colour for colour and alpha. The bounded UV rect is used whenever
 * Bounds is set. While the sprite is disabled, setters only update fields, because no slot exists
 * to write to.
 */
using UnityEngine;

[System.Serializable]
public class GUISpriteS : GUISprite
{
    //
    // Fields
    //
    private GUIPreset preset;
    private GUISpriteSManager spriteManager;
    private GUISpriteSMesh spriteMesh;
    private Rect screenRect;
    private Rect uvRect;
    private Color color;
    private int drawLayer;
    private bool enabled;

    /// <summary>
    /// Corner vertices. They are public so the manager's UpdateSpritePosition can fill them just
    /// before UpdateVerts copies them into the mesh.
    /// </summary>
    public Vector3 v1, v2, v3, v4;
    private Rect bounds;

    //
    // Constructors
    //
    public GUISpriteS(GUIPreset preset, string id, Rect screenRect, Rect uvRect, GUISpriteSManager spriteManager)
        : base(id)
    {
        this.preset = preset;
        this.spriteManager = spriteManager;
        // No mesh slot exists until Enabled is set to true; enabled starts false.
        spriteMesh = null;
        this.screenRect = screenRect;
        this.uvRect = uvRect;
        color = Color.white;
        drawLayer = 0;
    }

    public GUISpriteS(GUIPreset preset, string id,
                      int x, int y, int width, int height,
                      float u, float v, float uWidth, float vHeight, GUISpriteSManager spriteManager)
        : this(preset, id, new Rect(x, y, width, height), new Rect(u, v, uWidth, vHeight), spriteManager)
    {
    }

    //
    // IGUISprite implementation
    //
    public override IGUISprite Clone(string id)
    {
        // Properties are copied while the new sprite has no mesh slot, so its setters only store
        // the values.
        GUISpriteS clone = new GUISpriteS(preset, id, screenRect, uvRect, spriteManager);
        clone.Color = color;
        clone.DrawLayer = drawLayer;
        clone.Bounds = bounds;
        // A clone gets its own mesh slot, and is enabled, only when the source is enabled.
        if (enabled)
        {
            clone.enabled = true;
            // Vertices are computed before a slot is requested, in the same order the Enabled
            // setter uses.
            spriteManager.UpdateSpritePosition(clone);
            clone.spriteMesh = spriteManager.GetSpriteMesh(clone);
        }

        return clone;
    }

    public override void DeInit()
    {
        // Disabling returns the mesh slot to the manager.
        Enabled = false;
    }

    public override bool Enabled
    {
        get
        {
            return enabled;
        }

        set
        {
            // The early return stops a slot from being taken twice or freed twice.
            if (value == enabled)
                return;

            enabled = value;

            if (enabled)
            {
                spriteManager.UpdateSpritePosition(this);
                spriteMesh = spriteManager.GetSpriteMesh(this);
            }
            else
            {
                spriteManager.FreeSpriteMesh(spriteMesh);
                spriteMesh = null;
            }
        }
    }

    public override Rect ScreenRect
    {
        get { return screenRect; }
        set
        {
            if (screenRect == value)
                return;

            screenRect = value;

            UpdateScreenRect();
        }
    }

    public Vector2 Position
    {
        get { return new Vector2(screenRect.x, screenRect.y); }

        set
        {
            if (screenRect.x == value.x && screenRect.y == value.y)
                return;

            screenRect.x = value.x;
            screenRect.y = value.y;

            UpdateScreenRect();
        }
    }

    public Vector2 Size
    {
        get
        {
            return new Vector2(screenRect.width, screenRect.height);
        }
        set
        {
            if (screenRect.width == value.x && screenRect.height == value.y)
                return;

            screenRect.width = value.x;
            screenRect.height = value.y;

            UpdateScreenRect();
        }
    }

    public override string AtlasName
    {
        get { return spriteManager != null ? spriteManager.ID : "null"; }
    }

    public override Rect UVRect
    {
        get { return uvRect; }
        set
        {
            if (uvRect == value)
                return;

            uvRect = value;

            UpdateUVs();
        }
    }
    public override void SetUVRect(float u, float v, float uWidth, float vHeight)
    {
        UVRect = new Rect(u, v, uWidth, vHeight);
    }
    public void SetUVrect(Vector2 uv, Vector2 uvSize)
    {
        UVRect = Helpers.CreateRect(uv, uvSize);
    }

    public override Color Color
    {
        get { return color; }

        set
        {
            if (color == value)
                return;

            color = value;

            UpdateColors();
        }
    }

    public override float Alpha
    {
        get { return color.a; }

        set
        {
            if (color.a == value)
                return;

            color.a = value;

            UpdateColors();
        }
    }

    public override int DrawLayer
    {
        get { return drawLayer; }
        set
        {
            if (drawLayer == value)
                return;

            drawLayer = value;

            // A layer change goes through the vertex path, not the UV or colour path.
            UpdateVerts();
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

            // Both calls are needed. UpdateScreenRect refreshes UVs only while the sprite is
            // bounded, so when Bounds is cleared to zero size, only the second call restores the
            // full UV rect.
            UpdateScreenRect();
            UpdateUVs();
        }
    }

    //
    // Methods
    //

    private void UpdateScreenRect()
    {
        UpdateVerts();
        // Moving a bounded sprite changes how much of it is clipped, so its UVs are recomputed;
        // unbounded UVs don't depend on position.
        if (IsBounded)
            UpdateUVs();
    }

    private void UpdateVerts()
    {
        // Without a slot, meaning the sprite is disabled, nothing is written.
        if (spriteMesh != null)
        {
            spriteManager.UpdateSpritePosition(this);
            spriteMesh.SetVerts(v1, v2, v3, v4);
        }
    }

    private void UpdateUVs()
    {
        if (spriteMesh != null)
            spriteMesh.UVRect = IsBounded ? BoundedUVRect : UVRect;
    }

    private void UpdateColors()
    {
        if (spriteMesh != null)
            spriteMesh.Color = color;
    }
}
