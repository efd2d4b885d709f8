/*
 * Text field whose glyph sprites are GUISpriteU objects drawn in immediate mode from the font's
 * texture.
 */
using UnityEngine;

[System.Serializable]
public class GUITextFieldU : GUITextField
{
    //
    // Constructors
    //
    public GUITextFieldU(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height, GUITextAlignment alignment, string fontID, string text) :
        base(preset, id, positionType, x, y, width, height, alignment, fontID, text)
    {
    }
    public GUITextFieldU(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height, GUITextAlignment alignment, string fontID) :
        base(preset, id, positionType, x, y, width, height, alignment, fontID, string.Empty)
    {
    }
    public GUITextFieldU(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height)
        : base(preset, id, positionType, x, y, width, height)
    {
    }

    protected override IGUISprite CreateSingleSprite(Rect screenRect, Rect uvRect, string id)
    {
        // The cast requires the font to be a GUIFontU. Every glyph sprite shares that one texture
        // and picks out its own glyph through its UV rect.
        return new GUISpriteU(preset, id, screenRect, uvRect, ((GUIFontU)font).Texture);
    }
}
