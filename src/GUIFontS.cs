/*
 * A font whose glyphs are drawn through the sprite manager the preset returns for the font's atlas
 * name, looked up once after parsing.
 */
using UnityEngine;

public class GUIFontS : GUIFont
{
    private GUISpriteSManager spriteManager;
    public GUIFontS(GUIPreset preset, TextAsset dataFile):
        base(preset, dataFile)
    {
        spriteManager = preset.GetSpriteManager(atlasName);
    }

    public GUISpriteSManager SpriteManager
    {
        get
        {
            return spriteManager;
        }
    }
}
