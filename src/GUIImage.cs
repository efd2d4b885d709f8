using System;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[Serializable]
public class GUIImage : GUIItem, IGUIImage, IGUIBlinkingItem
{
    protected GUIPreset preset = null;
    public GUIRect rect = null;
    protected IGUISprite sprite = null;

    protected GUIImage(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height):
        base(id, positionType)
    {
        this.preset = preset;
        this.rect = new GUIRect(preset, id, positionType, x, y, width, height);
    }

    //
    // IGUIImage interface;
    //
    public IGUIImage Clone(string id)
    {
        var img = MemberwiseClone() as GUIImage;
        img.id = id;
        img.rect = rect.Clone(id);
        img.sprite = sprite.Clone(id);
        return img;
    }

    //
    // IGUIItem interface ;
    //
    public override void DeInit()
    {
        sprite.DeInit();
    }

    public override void InitProfile(GUIProfileManager profileManager)
    {
        rect.InitProfile(profileManager);
        sprite.ScreenRect = rect.ScreenRect;
    }

    //
    // IGUIImage interface ;
    //
    public IGUISprite Sprite
    {
        get
        {
            return sprite;
        }
        set
        {
            if(sprite == value)
            {
                return;
            }
            int savedDrawLayer = sprite.DrawLayer;
            bool savedEnabled = sprite.Enabled;
            sprite.Enabled = false;
            sprite = value;
            sprite.DrawLayer = savedDrawLayer;
            sprite.Enabled = savedEnabled;
            sprite.ScreenRect = rect.ScreenRect;
        }
    }

    //
    // IGUIItem interface ;
    //
    public override Rect ScreenRect
    {
        get
        {
            return rect.ScreenRect;
        }
        set
        {
            rect.ScreenRect = value;
            sprite.ScreenRect = value;
        }
    }

    public Rect UVRect
    {
        get
        {
            return sprite.UVRect;
        }
        set
        {
            sprite.UVRect = value;
        }
    }

    public Color Color
    {
        get
        {
            return sprite.Color;
        }
        set
        {
            sprite.Color = value;
        }
    }

    public float Alpha
    {
        get
        {
            return sprite.Alpha;
        }
        set
        {
            sprite.Alpha = value;
        }
    }

    public override int DrawLayer
    {
        get
        {
            return sprite.DrawLayer;
        }
        set
        {
            sprite.DrawLayer = value;
        }
    }

    public override Rect Bounds
    {
        get
        {
            return sprite.Bounds;
        }
        set
        {
            sprite.Bounds = value;
        }
    }

    protected override void OnEnableChanged(bool enable)
    {
        sprite.Enabled = enable;
    }
}
