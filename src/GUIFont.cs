/*
 * Loads a bitmap font from a text data file of space-separated key=value lines, then measures and
 * wraps text with it. The constructor walks the lines and hands the common, chars and kernings
 * blocks to parsers that advance a shared index. Those parsers fill per-character glyph
 * descriptors and a kerning table keyed by the packed character pair. InitProfile scales these
 * metrics once by the profile's font scale. Measuring sums glyph advances per line, and WrapText
 * breaks lines greedily by word width.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


using CharsCodes = System.Collections.Generic.List<int>;
using Kernings = System.Collections.Generic.Dictionary<uint, int>;

/// <summary>
/// Glyph metrics in pixels, plus the glyph's normalized UV rect in the atlas.
/// </summary>
public class CharDescriptor
{
    public int width;
    public int height;
    public Rect uvRect;
    public int xOffset;
    public int yOffset;
    public int xAdvance;

    public CharDescriptor(int width, int height, Rect uvRect, int xOffset, int yOffset, int xAdvance)
    {
        this.width = width;
        this.height = height;
        this.uvRect = uvRect;
        this.xOffset = xOffset;
        this.yOffset = yOffset;
        this.xAdvance = xAdvance;
    }

    public void Scale(float scale)
    {
        // Each metric is truncated toward zero after scaling, so an advance of 15 at scale 1.5
        // becomes 22. The UV rect is left alone because it is already normalized.
        width = (int)(width * scale);
        height = (int)(height * scale);
        xOffset = (int)(xOffset * scale);
        yOffset = (int)(yOffset * scale);
        xAdvance = (int)(xAdvance * scale);
    }
}

public class GUIFont : IGUIFont
{
    const string COMMON_INFO_TAG = "common";
    const string CHARS_TAG = "chars count";
    const string KERNINGS_TAG = "kernings count";

    GUIPreset preset = null;
    string id = string.Empty;
    int lineHeight = 0;
    int baseHeight = 0;
    float width = 0;
    float height = 0;
    /// <summary>
    /// Set by InitProfile or SkipInitProfile, so the in-place scaling runs at most once per font.
    /// </summary>
    bool profileInitialized = false;

    protected string atlasName = string.Empty;
    Dictionary<char, CharDescriptor> chars = new Dictionary<char, CharDescriptor>();
    /// <summary>
    /// Kerning amounts keyed by (first &lt;&lt; 16) | second, the same key GetKerning builds from
    /// two chars.
    /// </summary>
    Dictionary<int, int> kernings = new Dictionary<int, int>();

    protected GUIFont(GUIPreset preset, TextAsset dataFile)
    {
        this.preset = preset;
        id = dataFile.name;
        atlasName = dataFile.name;

        // Lines end with a line feed or a carriage return and line feed, whatever the platform's
        // newline.
        string[] lines = dataFile.text.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.RemoveEmptyEntries);
        int i = 0;
        while(i < lines.Length)
        {
            string l = lines[i];
            // Each parser consumes its header line and the lines of its block, moving i past them;
            // unrelated lines are skipped one at a time.
            if(l.StartsWith(COMMON_INFO_TAG)){
                ParseCommonInfo(lines, ref i);
            }else if(l.StartsWith(CHARS_TAG)){
                ParseChars(lines, ref i);
            }else if(l.StartsWith(KERNINGS_TAG)){
                ParseKernings(lines, ref i);
            }else{
                i++;
            }
        }
    }

    /// <summary>
    /// Shared zero-size glyph returned for characters absent from the font, so they add no width.
    /// </summary>
    static CharDescriptor dummyCharDescriptor = new CharDescriptor(0, 0, new Rect(), 0, 0, 0);

    public void InitProfile(GUIProfileManager profileManager)
    {
        if(profileInitialized){
            return;
        }
        profileInitialized = true;
        // With profile init off, the font keeps the file's pixel sizes but still counts as
        // initialized.
        if(preset.InitProfile)
        {
            float fontScale = profileManager.GetFontScale(preset.DefaultResolutionType);
            foreach(var p in chars){
                p.Value.Scale(fontScale);
            }
            Dictionary<int, int> newKernings = new Dictionary<int, int>();
            foreach(var p in kernings){
                newKernings[p.Key] = (int)(p.Value * fontScale);
            }
            kernings.Clear();
            kernings = newKernings;
            // Atlas width and height stay unscaled because they only normalize UVs.
            lineHeight = (int)(lineHeight * fontScale);
            baseHeight = (int)(baseHeight * fontScale);
        }
    }

    public void SkipInitProfile()
    {
        profileInitialized = true;
    }

    Dictionary<string, int> ParseValues(string line)
    {
        var dict = new Dictionary<string, int>();
        // Tokens without exactly one key and one value, or whose value is not an int, are dropped,
        // so a header like "chars count=95" yields only count. A repeated key keeps its last
        // value.
        string[] parts = line.Split(new string[]{" "}, StringSplitOptions.RemoveEmptyEntries);
        foreach(string p in parts){
            string[] keyValuePair = p.Split(new string[]{"="}, StringSplitOptions.RemoveEmptyEntries);
            if(keyValuePair.Length == 2){
                int value = 0;
                if(int.TryParse(keyValuePair[1], out value)){
                    dict[keyValuePair[0]] = value;
                }
            }
        }

        return dict;
    }

    void ParseCommonInfo(string[] lines, ref int index)
    {
        // Reading a key the line lacks throws KeyNotFoundException from the dictionary indexer;
        // the same holds in the other parsers.
        var values = ParseValues(lines[index++]);
        lineHeight = values["lineHeight"];
        baseHeight = values["base"];
        width = values["scaleW"];
        height = values["scaleH"];
    }

    Rect CreateUVRect(float u, float v, float uWidth, float vHeight)
    {
        // Converts pixel coordinates measured from the atlas top into UVs with the origin at the
        // bottom. In a 256 by 256 atlas, a glyph at y 0 with height 32 gets v = (256 - 0 - 32) /
        // 256 = 0.875. The common line must be parsed first, or width and height are still zero.
        return new Rect(u/width, (height - v - vHeight)/height, uWidth/width, vHeight/height);
    }

    void ParseChars(string[] lines, ref int index)
    {
        var values = ParseValues(lines[index++]);
        // The header's count gives how many following lines are read, in order, as glyph lines.
        int charsCount = values["count"];
        for(int i = 0; i < charsCount; i++){
            values = ParseValues(lines[index++]);
            chars[(char)values["id"]] = new CharDescriptor(values["width"], values["height"],
                                                         CreateUVRect(values["x"], values["y"], values["width"], values["height"]),
                                                         values["xoffset"], values["yoffset"],
                                                         values["xadvance"]);
        }
    }

    void ParseKernings(string[] lines, ref int index)
    {
        var values = ParseValues(lines[index++]);
        int kerningsCount = values["count"];
        for(int i = 0; i < kerningsCount; i++){
            values = ParseValues(lines[index++]);
            // Packs the pair into one int: first 65 and second 86 give 65 * 65536 + 86 = 4259926.
            int combinedKey = values["first"] << 16 | values["second"];
            kernings[combinedKey] = values["amount"];
        }
    }

    //
    // IGUIFont interface
    //
    public string ID
    {
        get
        {
            return id;
        }
    }

    public int GetTextWidth(string text)
    {
        // Sums each character's xAdvance; characters missing from the font count as zero.
        int width = 0;
        for(int i = 0; i < text.Length; i++){
            var cd = GetChar(text[i]);
            width += cd.xAdvance;
        }
        return width;
    }

    public int GetTextHeight(string text)
    {
        // Counts lines split on Environment.NewLine, so an empty string still measures one line
        // high.
        string[] lines = text.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);
        return lines.Length * LineHeight;
    }

    public Vector2 GetTextSize(string text)
    {
        int maxWidth = 0;
        int textHeight = 0;
        // Height grows by LineHeight per line, and width is the largest per-line sum of advances.
        string[] lines = text.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);
        foreach(string l in lines)
        {
            textHeight += LineHeight;
            int textWidth = 0;
            for(int i = 0; i < l.Length; i++)
            {
                var cd = GetChar(l[i]);
                textWidth += cd.xAdvance;
            }

            if(textWidth > maxWidth)
            {
                maxWidth = textWidth;
            }
        }
        return new Vector2(maxWidth, textHeight);

    }

    public string WrapText(string text, int maxWidth)
    {
        string resultText = string.Empty;

        string[] lines = text.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);
        foreach(string l in lines)
        {
            // Runs of spaces collapse because empty words are removed; a line with no words
            // becomes a single newline.
            string[] words = l.Split(new string[]{" "}, StringSplitOptions.RemoveEmptyEntries);
            if(words.Length == 0)
            {
                resultText += Environment.NewLine;
                continue;
            }

            int wordIndex = 0;
            while(wordIndex < words.Length)
            {
                resultText += words[wordIndex];
                // currentLineWidth holds the space left on the output line; the first word is
                // placed even if it alone is wider than maxWidth.
                int currentLineWidth = maxWidth - GetTextWidth(words[wordIndex]);
                ++wordIndex;
                while(wordIndex < words.Length)
                {
                    int wordWidth = GetTextWidth(" " + words[wordIndex]);
                    // A further word, with its leading space, fits only if it is strictly narrower
                    // than the space left. With maxWidth 100, a first word of 40 leaves 60. A next
                    // word of 45 fits and leaves 15, and another of 45 starts a new line.
                    if(wordWidth < currentLineWidth)
                    {
                        currentLineWidth -= wordWidth;
                        resultText += " " + words[wordIndex++];
                    }
                    else
                    {
                        break;
                    }
                }
                // Every output line, the last included, ends with Environment.NewLine.
                resultText += Environment.NewLine;
            }
        }
        return resultText;
    }

    public int LineHeight
    {
        get
        {
            return lineHeight;
        }
    }

    public CharDescriptor GetChar(char c)
    {
        CharDescriptor cd;
        if (chars.TryGetValue(c, out cd))
        {
            return cd;
        }
        return dummyCharDescriptor;
    }

    public int GetKerning(char first, char second)
    {
        int combinedKey = first << 16 | second;
        int kerning = 0;
        if(kernings.TryGetValue(combinedKey, out kerning))
        {
            return kerning;
        }
        return 0;
    }

//debug functions
    public void WriteDebugInfo()
    {
    }
}
