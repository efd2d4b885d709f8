/*
 * Text field whose glyph sprites are mesh-based GUISpriteS objects taken from the font's sprite
 * manager.
 */
using UnityEngine;

[System.Serializable]
public class GUITextFieldS : GUITextField
{
    //
    // Constructors
    //
    public GUITextFieldS(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height, GUITextAlignment alignment, string fontID, string text) :
        base(preset, id, positionType, x, y, width, height, alignment, fontID, text)
    {
    }
    public GUITextFieldS(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height, GUITextAlignment alignment, string fontID) :
        base(preset, id, positionType, x, y, width, height, alignment, fontID, string.Empty)
    {
    }
    /// <summary>
    /// Position type comes before id here, unlike in the other constructors.
    /// </summary>
    public GUITextFieldS(GUIPreset preset, GUIPositionType positionType, string id, int x, int y, int width, int height)
        : base(preset, id, positionType, x, y, width, height)
    {
    }

    protected override IGUISprite CreateSingleSprite(Rect screenRect, Rect uvRect, string id)
    {
        // The cast requires the field's font to be a GUIFontS; this is called only from
        // CreateSprites, where font is not null.
        return new GUISpriteS(preset, id, screenRect, uvRect, ((GUIFontS)font).SpriteManager);
    }
}
