/*
 * Builds images backed by a GUISpriteS. Two constructors create the sprite from the image's rect
 * as given and from a UV rect or UV values; the other two take a ready-made sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIImageS : GUIImage
{
    public GUIImageS(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        Rect uvRect, GUISpriteSManager spriteManager):
        base(preset, id, positionType, x, y, width, height)
    {
        sprite = new GUISpriteS(preset, id, rect.Rect, uvRect, spriteManager);
        // Sprites built here start at layer 300; a sprite passed in keeps its own layer.
        sprite.DrawLayer = 300;
    }

    public GUIImageS(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        float u, float v, float uWidth, float vHeight, GUISpriteSManager spriteManager):
        base(preset, id, positionType, x, y, width, height)
    {
        sprite = new GUISpriteS(preset, id, x, y, width, height, u, v, uWidth, vHeight, spriteManager);
        sprite.DrawLayer = 300;
    }

    public GUIImageS(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        GUISpriteS sprite):
        base(preset, id, positionType, x, y, width, height)
    {
        this.sprite = sprite;
    }

    /// <summary>
    /// Rect fields are cast to int, so fractions are truncated.
    /// </summary>
    public GUIImageS(GUIPreset preset, string id, GUIPositionType positionType, Rect rect,
        GUISpriteS sprite):
        this(preset, id, positionType, (int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height,
            sprite)
    {
    }
}
