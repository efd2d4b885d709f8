/*
 * Checks the GUI data readers. GUIConfigLoader parses named blocks of key: value lines.
 * GUIPresetManager loads presets that pull their items from configs, fonts and nested presets. The
 * loaded font measures, maps and wraps text. Resources are registered with the engine under
 * gui/configs, gui/fonts and gui/presets before any preset names them, and LoadPreset builds a new
 * GUI object for each load.
 */
using System;
using UnityEngine;
using Xunit;

public class GuiDataTests : EngineTest
{
	/// <summary>
	/// A bitmap font in text form with two letters, a space and one kerning pair, A then B at -2;
	/// the UV checks divide by its 256 by 128 page size.
	/// </summary>
	static readonly string[] Font =
	{
		"info face=\"plain\" size=16",
		"common lineHeight=20 base=16 scaleW=256 scaleH=128 pages=1",
		"chars count=3",
		"char id=65 x=0 y=0 width=10 height=16 xoffset=0 yoffset=0 xadvance=10 page=0",
		"char id=66 x=16 y=32 width=8 height=16 xoffset=1 yoffset=2 xadvance=8 page=0",
		"char id=32 x=0 y=0 width=0 height=0 xoffset=0 yoffset=0 xadvance=4 page=0",
		"kernings count=1",
		"kerning first=65 second=66 amount=-2",
	};

	/// <summary>
	/// Loads the preset through GUIPresetManager, as a level's GUI does.
	/// </summary>
	GUIPreset LoadPreset(string name)
	{
		GameObject gui = new GameObject("gui");
		gui.AddComponent<GUIManager>();
		GUIPresetManager manager = gui.AddComponent<GUIPresetManager>();
		// UGUI draw mode with only the one preset listed, so Load reads just that preset and
		// whatever it names.
		manager.drawMode = GUIDrawMode.UGUI;
		manager.presets = new[] { name };
		manager.Load();
		return manager.GetPreset(name);
	}

	[Fact]
	public void ConfigLoaderReadsBlocksWithDefaultsAndLaterDuplicatesReplace()
	{
		GUIConfigLoader config = new GUIConfigLoader(Text("c",
			"Rect r", "{", "id: r", "x: 10", "y: 20", "width: 30", "height: 40", "}",
			"Image img", "{", "id: img", "x: 1", "no colon here", "u: 0.25", "atlas_name: menu", "}",
			"TextField aligned", "{", "id: aligned", "align: MiddleLeft", "}",
			"TextField plain", "{", "id: plain", "}",
			"Rect r", "{", "id: r", "x: 99", "}"));

		GUIConfigRect rect = config.GetRect("r");
		// The second Rect r replaces the first one whole, so only x is set, to 99, and y, width
		// and height fall back to 0.
		Assert.Equal(new[] { 99, 0, 0, 0 }, new[] { rect.x, rect.y, rect.width, rect.height });
		GUIConfigImage image = config.GetImage("img");
		// A lone u of 0.25 moves the UV rect's x; the rest keep their defaults of 0, 1 and 1.
		Assert.Equal(new Rect(0.25f, 0f, 1f, 1f), image.UVRect);
		// The line without a colon is skipped, and the block reads on past it.
		Assert.Equal(1, image.x);
		Assert.Equal("menu", image.atlasName);
		Assert.Equal(GUITextAlignment.MiddleLeft, config.GetTextField("aligned").textAlignment);
		// A TextField without an align line gets TopCenter.
		Assert.Equal(GUITextAlignment.TopCenter, config.GetTextField("plain").textAlignment);
		// Lookups are made per kind: img is an Image, so GetRect finds nothing.
		Assert.Null(config.GetRect("img"));
	}

	[Fact]
	public void PresetLoaderBuildsItemsFromConfigsFontsAndNestedPresets()
	{
		Engine.RegisterResource("gui/configs/c1", Text("c1",
			"Rect area", "{", "id: area", "width: 100", "height: 50", "}",
			"Image icon", "{", "id: icon", "x: 5", "y: 6", "width: 16", "height: 16", "atlas_name: menu", "}",
			"TextField label_cfg", "{", "id: label_cfg", "width: 100", "height: 20", "align: MiddleRight", "}"));
		Engine.RegisterResource("gui/fonts/f1", Text("f1", Font));
		Engine.RegisterResource("gui/presets/inner", Text("inner",
			"Configs", "{", "c1", "}",
			"Image inner_icon", "{", "source: icon", "}"));
		Engine.RegisterResource("gui/presets/outer", Text("outer",
			"Presets", "{", "outer", "inner", "missing_preset", "}",
			"Configs", "{", "c1", "}",
			"TextField early", "{", "source: label_cfg", "}",
			"Fonts", "{", "f1", "}",
			"RenderQueue", "{", "10", "20", "}",
			"Rect area", "{", "}",
			"Rect from_image", "{", "source: icon", "}",
			"TextField label", "{", "source: label_cfg", "}",
			"TextField title", "{", "source: label_cfg", "font: other", "align: TopLeft", "}",
			"Button inner_icon", "{", "}",
			"Button nothing", "{", "}"));

		// outer names itself, inner and a preset that does not exist; the load still completes and
		// logs the missing one.
		GUIPreset preset = LoadPreset("outer");

		Assert.NotNull(preset.GetImage("inner_icon"));
		Assert.Contains("can't open preset : missing_preset", Log.ToString());
		// Of the two RenderQueue values, the later one, 20, is kept.
		Assert.Equal(20, preset.RenderQueue);
		Assert.NotNull(preset.GetRect("area"));
		Assert.NotNull(preset.GetRect("from_image"));
		// A text field placed before the Fonts block gets no font and one after it gets f1; a font
		// or align given in the block overrides the config's.
		Assert.Equal(string.Empty, preset.GetTextField("early").FontID);
		Assert.Equal("f1", preset.GetTextField("label").FontID);
		Assert.Equal(GUITextAlignment.MiddleRight, preset.GetTextField("label").Alignment);
		Assert.Equal("other", preset.GetTextField("title").FontID);
		Assert.Equal(GUITextAlignment.TopLeft, preset.GetTextField("title").Alignment);
		// A Button with no source takes the item of the same id from a nested preset; when there
		// is none, it logs the id.
		Assert.NotNull(preset.GetButton("inner_icon"));
		Assert.Contains("ParseButton: can't find in presets item with id: nothing", Log.ToString());

		// Windows line endings read the same.
		Engine.RegisterResource("gui/presets/crlf", new TextAsset(string.Join("\r\n", "Configs", "{", "c1", "}", "Image crlf_icon", "{", "source: icon", "}")) { name = "crlf" });
		Assert.NotNull(LoadPreset("crlf").GetImage("crlf_icon"));
	}

	[Fact]
	public void FontMeasuresByAdvanceFlipsUVsAndWrapsStrictly()
	{
		Engine.RegisterResource("gui/fonts/f1", Text("f1", Font));
		Engine.RegisterResource("gui/presets/p", Text("p", "Fonts", "{", "f1", "}"));
		IGUIFont font = LoadPreset("p").GetFont("f1");
		string nl = Environment.NewLine;

		// Width adds advances without kerning, 10 + 8 = 18; ? is not in the font, so it adds
		// nothing.
		Assert.Equal(18, font.GetTextWidth("AB"));
		Assert.Equal(10, font.GetTextWidth("A?"));
		Assert.Equal(-2, font.GetKerning('A', 'B'));
		Assert.Equal(0, font.GetKerning('B', 'A'));
		// Height is the line height, 20, for each line.
		Assert.Equal(40, font.GetTextHeight("A" + nl + "B"));
		// Size takes the widest line, AA at 20, and two lines of 20.
		Assert.Equal(new Vector2(20, 40), font.GetTextSize("AA" + nl + "B"));
		// V is flipped from the top-down layout: (128 - 32 - 16) / 128 = 80 / 128.
		Assert.Equal(new Rect(16f / 256f, 80f / 128f, 8f / 256f, 16f / 128f), font.GetChar('B').uvRect);
		// AA AA measures 10 + 10 + 4 + 10 + 10 = 44 and fits in 45 on one line; the double space
		// makes 48, past 44, so it breaks, and every line ends with a newline.
		Assert.Equal("AA" + nl + "AA" + nl, font.WrapText("AA  AA", 44));
		Assert.Equal("AA AA" + nl, font.WrapText("AA AA", 45));
	}
}
