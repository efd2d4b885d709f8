/*
 * A font that draws from the atlas texture the preset returns for the font's atlas name, fetched
 * once at construction.
 */
using UnityEngine;

public class GUIFontU : GUIFont
{
    private Texture fontTexture;
    public GUIFontU(GUIPreset preset, TextAsset dataFile):
        base(preset, dataFile)
    {
        fontTexture = preset.GetAtlas(atlasName);
    }

    public Texture Texture
    {
        get
        {
            return fontTexture;
        }
    }
}
