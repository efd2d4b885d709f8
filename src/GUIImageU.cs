/*
 * Builds images backed by a GUISpriteU that draws from a texture. The constructors either create
 * the sprite from the image's rect as given and from UVs, or take a ready-made sprite. The Texture
 * property swaps the texture.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIImageU : GUIImage
{
    public GUIImageU(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        Rect uvRect, Texture atlasTexture):
        base(preset, id, positionType, x, y, width, height)
    {
        sprite = new GUISpriteU(preset, id, rect.Rect, uvRect, atlasTexture);
        // Sprites built here start at layer 300; a sprite passed in keeps its own layer.
        sprite.DrawLayer = 300;
    }

    public GUIImageU(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        float u, float v, float uWidth, float vHeight, Texture atlasTexture):
        base(preset, id, positionType, x, y, width, height)
    {
        sprite = new GUISpriteU(preset, id, x, y, width, height, u, v, uWidth, vHeight, atlasTexture);
        sprite.DrawLayer = 300;
    }

    public GUIImageU(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        GUISpriteU sprite):
        base(preset, id, positionType, x, y, width, height)
    {
        this.sprite = sprite;
    }

    public GUIImageU(GUIPreset preset, string id, GUIPositionType positionType, Rect rect,
        GUISpriteU sprite):
        this(preset, id, positionType, (int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height,
            sprite)
    {
    }

    public Texture Texture
    {
        get
        {
            // Both accessors cast the sprite to GUISpriteU, so they need the current sprite to be
            // of that type.
            return ((GUISpriteU)sprite).texture;
        }
        set
        {
            ((GUISpriteU)sprite).texture = value;
            // A new texture resets the UV rect to cover the whole texture, from (0, 0) with size 1
            // by 1.
            sprite.SetUVRect(0, 0, 1, 1);
        }
    }
}
