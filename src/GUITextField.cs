/*
 * Lays out a text string as one sprite per character, using a bitmap font looked up from the
 * preset by font ID; subclasses choose the sprite type through CreateSingleSprite. Changing the
 * text, font, alignment or wrapping rebuilds every sprite. The old sprites are deinitialised, the
 * text is split on Environment.NewLine, and each line is placed using the alignment, kerning and
 * the font's per-character offsets and advances. A rect change only moves the existing sprites by
 * repeating the same layout walk. Colour, alpha, bounds, draw layer and enable state are pushed to
 * each existing sprite in place.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GUITextField : GUIItem, IGUITextField, IGUIBlinkingItem
{
    //
    // Fields
    //
    protected GUIPreset preset;
    /// <summary>
    /// Placement rect: alignment is measured against it, and wrapping uses its width.
    /// </summary>
    public GUIRect rect;
    private GUITextAlignment alignment = GUITextAlignment.MiddleLeft;
    string fontID = string.Empty;
    protected IGUIFont font;				// set only through fontID field during calls UpdateFont()
    private Color color = Color.white;
    private bool wrapText;
    string text = string.Empty;
    /// <summary>
    /// Layer of the first glyph on each line; later glyphs on that line step up by 8 from it.
    /// </summary>
    private int drawLayer = 500;
    /// <summary>
    /// Glyph sprites in the order CreateSprites adds them; MoveSprites relies on that order.
    /// </summary>
    protected List<IGUISprite> sprites = new List<IGUISprite>();
    /// <summary>
    /// Clip rect passed to every sprite; a zero size means no clipping.
    /// </summary>
    private Rect bounds;

    //
    // Constructors
    //
    protected GUITextField(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height, GUITextAlignment alignment, string fontID, string text) : base(id, positionType)
    {
        this.preset = preset;
        rect = new GUIRect(preset, id, positionType, x, y, width, height);
        this.alignment = alignment;
        this.fontID = fontID;
        this.text = text;
        // Resolves the font, applies wrapping and builds the sprites.
        UpdateFont();
    }

    protected GUITextField(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height)
        : base(id, positionType)
    {
        // Leaves the font unset; CreateSprites is skipped while font is null.
        this.preset = preset;
        rect = new GUIRect(preset, id, positionType, x, y, width, height);
    }

    //
    // IGUITextField implementation
    //
    public IGUITextField Clone(string id)
    {
        // The shallow copy shares the rect and sprite list with the source, so both are replaced
        // before sprites are built for the clone.
        var clone = MemberwiseClone() as GUITextField;
        clone.id = id;

        clone.rect = rect.Clone(id);
        clone.sprites = new List<IGUISprite>();
        clone.UpdateSprites();

        return clone;
    }

    public override void DeInit()
    {
        ClearSprites();
    }

    public override void InitProfile(GUIProfileManager profileManager)
    {
        rect.InitProfile(profileManager);
        // Sprites are rebuilt after the rect's profile setup, so they use the rect's resulting
        // position.
        UpdateSprites();
    }

    //
    // Methods
    //
    private void UpdateSprites()
    {
        ClearSprites();

        // Empty text or a missing font leaves the field with no sprites.
        if (font != null && text != string.Empty)
            CreateSprites();
    }
    
    private void CreateSprites()
    {
        // Vertical alignment uses the height of the whole text block; horizontal alignment is
        // worked out per line from that line's width.
        int textHeight = font.GetTextHeight(text);
        int startY = GetTextY(textHeight);

        // Only Environment.NewLine splits lines, so where the newline is "\r\n", a lone "\n"
        // doesn't start a new line.
        string[] lines = text.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
        foreach (string line in lines)
        {
            int textWidth = (font.GetTextWidth(line));
            int startX = GetTextX(textWidth);
            // A zero char means there is no previous character, so the first glyph on each line
            // gets no kerning.
            char prevChar = new char();

            //go through each char
            int currentDrawLayer = drawLayer;
            for (int i = 0; i < line.Length; i++)
            {
                int kerning = (prevChar != (char)0) ? font.GetKerning(prevChar, line[i]) : 0;
                prevChar = line[i];
                CharDescriptor chDesc = font.GetChar(line[i]);

                // Example: startX 10, xOffset 2 and kerning -1 give x 11. Kerning shifts only this
                // glyph; the pen advances by xAdvance alone.
                Rect spriteRect = new Rect((int)(startX + chDesc.xOffset + kerning), (int)(startY + chDesc.yOffset), (int)chDesc.width, (int)chDesc.height);

                IGUISprite sprite = CreateSingleSprite(spriteRect, chDesc.uvRect, id + "_" + line[i]);
                if (sprite != null)
                {
                    // sprite should be always in correct render queue by her drawLayer
                    sprite.DrawLayer = currentDrawLayer;
                    // Layers 8 apart keep draw order in text order; the counter restarts at
                    // drawLayer on every line.
                    currentDrawLayer += 8;
                    // New sprites take the field's current enable state and bounds, so rebuilding
                    // while the field is disabled creates hidden sprites.
                    sprite.Enabled = FullyEnabled;
                    if (IsBounded)
                        sprite.Bounds = bounds;
                    sprites.Add(sprite);
                }
                

                startX += chDesc.xAdvance;
            }

            startY += font.LineHeight;
        }
    }

    /// <summary>
    /// Repeats CreateSprites' layout walk but assigns each computed rect to the next existing
    /// sprite by index, so glyphs, layers and colours stay unchanged; it stops once the list runs
    /// out.
    /// </summary>
    private void MoveSprites()
    {
        // mov sprites after ScreenRect change without any sprite change
        if (font == null || sprites.Count == 0)
            return;

        int textHeight = font.GetTextHeight(text);
        int startY = GetTextY(textHeight);

        int spriteIdx = 0;

        string[] lines = text.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.None);
        foreach (string line in lines)
        {
            int textWidth = (font.GetTextWidth(line));
            int startX = GetTextX(textWidth);
            char prevChar = new char();

            //go through each char
            for (int i = 0; i < line.Length; i++)
            {
                int kerning = (prevChar != (char)0) ? font.GetKerning(prevChar, line[i]) : 0;
                prevChar = line[i];
                CharDescriptor chDesc = font.GetChar(line[i]);

                sprites[spriteIdx++].ScreenRect = new Rect((int)(startX + chDesc.xOffset + kerning), (int)(startY + chDesc.yOffset), (int)chDesc.width, (int)chDesc.height);

                startX += chDesc.xAdvance;
                if (spriteIdx >= sprites.Count)
                    return;
            }

            startY += font.LineHeight;
        }
    }

    private void UpdateSpritesBounds()
    {
        foreach (IGUISprite sprite in sprites)
            sprite.Bounds = bounds;
    }

    /// <summary>
    /// The base version returns null, so a plain GUITextField gets no sprites; subclasses supply
    /// the sprite type.
    /// </summary>
    protected virtual IGUISprite CreateSingleSprite(Rect screenRect, Rect uvRect, string id)
    {
        return null;
    }

    private void ClearSprites()
    {
        // Each sprite is deinitialised, which disables it, before the list is emptied.
        foreach (IGUISprite sprite in sprites)
            sprite.DeInit();

        sprites.Clear();
    }

    private int GetTextX(int width)
    {
        if (alignment == GUITextAlignment.TopLeft
            || alignment == GUITextAlignment.MiddleLeft
            || alignment == GUITextAlignment.BottomLeft)
        {
            return (int)rect.Rect.x;
        }
        else if (alignment == GUITextAlignment.TopCenter
            || alignment == GUITextAlignment.MiddleCenter
            || alignment == GUITextAlignment.BottomCenter)
        {
            // Example: rect x 100, width 200 and a line width of 80 give (int)(100 + 60) = 160;
            // right alignment gives 220.
            return (int)(rect.Rect.x + (rect.Rect.width - width) * 0.5f);
        }
        else if (alignment == GUITextAlignment.TopRight
            || alignment == GUITextAlignment.MiddleRight
            || alignment == GUITextAlignment.BottomRight)
        {
            return (int)(rect.Rect.x + rect.Rect.width - width);
        }
        else
        {
            Debug.Log("GUITextFiueld.GetTextX: unknown GUITextAlignment: " + alignment);
            return (int)rect.Rect.x;
        }
    }

    private int GetTextY(int height)
    {
        if (alignment == GUITextAlignment.TopLeft
            || alignment == GUITextAlignment.TopCenter
            || alignment == GUITextAlignment.TopRight)
        {
            return (int)rect.Rect.y;
        }
        else if (alignment == GUITextAlignment.MiddleLeft
            || alignment == GUITextAlignment.MiddleCenter
            || alignment == GUITextAlignment.MiddleRight)
        {
            // Example: rect y 50, height 100 and a text height of 30 give (int)(50 + 35) = 85.
            return (int)(rect.Rect.y + (rect.Rect.height - height) * 0.5f);
        }
        else if (alignment == GUITextAlignment.BottomLeft
            || alignment == GUITextAlignment.BottomCenter
            || alignment == GUITextAlignment.BottomRight)
        {
            return (int)(rect.Rect.y + rect.Rect.height - height);
        }
        else
        {
            Debug.Log("GUITextFiueld.GetTextY: unknown GUITextAlignment: " + alignment);
            return (int)rect.Rect.y;
        }
    }

    private void UpdateFont()
    {
        // A missing font is only logged; font stays null, and UpdateSprites then leaves the field
        // empty.
        font = preset.GetFont(fontID);
        if (font == null)
        {
            Debug.Log("GUITextField.UpdateFont: can't find font with id: " + fontID + " for text field: " + id);
        }
        else if (wrapText && text != string.Empty)
        {
            // Wrapping replaces the stored text, so Text returns the wrapped string afterwards.
            text = font.WrapText(text, (int)rect.width);
        }

        UpdateSprites();
    }

    private void UpdateColor()
    {
        foreach (IGUISprite sprite in sprites)
            sprite.Color = color;
    }

    //
    // Properties
    //
    public override Rect ScreenRect
    {
        get { return rect.Rect; }
        set
        {
            if (rect.Rect == value)
                return;

            // Only positions change here, so sprites are moved rather than rebuilt.
            rect.ScreenRect = value;

            MoveSprites();
        }
    }

    public string Text
    {
        get { return text; }
        set
        {
            if (text == value)
                return;

            // Without a font, the text is stored unwrapped; it is wrapped later if a font is set
            // through FontID while WrapText is on.
            if (wrapText && font != null)
                text = font.WrapText(value, (int)rect.width);
            else
                text = value;

            UpdateSprites();
        }
    }

    public string FontID
    {
        get { return fontID; }
        set
        {
            if (fontID == value)
                return;

            fontID = value;
            UpdateFont();
        }
    }
    public IGUIFont Font
    {
        get { return font; }
    }
    public GUITextAlignment Alignment
    {
        get { return alignment; }
        set
        {
            if (alignment == value)
                return;

            alignment = value;

            UpdateSprites();
        }
    }

    public bool WrapText
    {
        get { return wrapText; }
        set
        {
            if (wrapText == value)
                return;

            wrapText = value;

            // Only switching wrapping on rewraps the text and rebuilds; switching it off leaves
            // the text and sprites as they are.
            if (wrapText && font != null)
            {
                text = font.WrapText(text, (int)rect.width);
                UpdateSprites();
            }
        }
    }

    public Color Color
    {
        get { return color; }

        set
        {
            if (color == value)
                return;

            color = value;

            UpdateColor();
        }
    }
    public float Alpha
    {
        get { return color.a; }

        set
        {
            if (color.a == value)
                return;

            color.a = value;

            UpdateColor();
        }
    }

    public override int DrawLayer
    {
        get { return drawLayer; }
        set
        {
            if (drawLayer == value)
                return;

            // Each glyph moves by the same step, so it keeps its place in the 8-layer stepping.
            int delta = value - drawLayer;
            // Example: moving from 500 to 600 shifts glyph layers 500, 508, 516 to 600, 608, 616.
            drawLayer = value;

            foreach (IGUISprite sprite in sprites)
                sprite.DrawLayer += delta;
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

            UpdateSpritesBounds();
        }
    }
    public bool IsBounded
    {
        // Uses the same zero-size rule as the sprites' IsBounded.
        get { return bounds.width != 0 || bounds.height != 0; }
    }

    //
    // GUIItem overrides
    //
    protected override void OnEnableChanged(bool enable)
    {
        // Applies only to the current sprites; sprites built later read FullyEnabled in
        // CreateSprites.
        foreach (IGUISprite sprite in sprites)
            sprite.Enabled = enable;
    }
}
