// Stand-in for the device's screen: lists the shown GUI (presets and their visible items) and finds an item to press.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace PlayerHost
{
	public sealed partial class Commands
	{
		// Prints "level <name> quality <the last quality level set>", then for each shown preset
		// "preset <id>" and one line per visible item whose sprite manager draws: "  <id> (x, y, width,
		// height)", " button" if it can be pressed, " sprite <name>" if an image shows another sprite,
		// and its text in quotes; the rows of a group follow it, indented. Then "guiText <object>" and
		// the text of each enabled GUIText, and under "onGUI" the controls that OnGUI drew last frame:
		// "  <kind> (x, y, width, height)" (a toggle's kind is "Toggle on" or "Toggle off") and the text.
		void Show()
		{
			output.WriteLine("level " + Application.loadedLevelName + " quality " + Engine.QualityLevel);
			foreach (GUIPreset preset in ShownPresets())
			{
				output.WriteLine("preset " + preset.ID);
				List<IGUIItem> presetItems = (List<IGUIItem>)Field(preset, "items");
				foreach (IGUIItem item in VisibleItems(preset).FindAll(item => Drawn(preset, item)))
				{
					string line = (presetItems.Contains(item) ? "  " : "    ") + item.ID + " " + Format(item.ScreenRect);
					if (preset.GetButton(item.ID) != null || presetItems.Exists(group => Rows(group).Exists(row => row.Item == item && row.IsButton)))
					{
						line += " button";
					}
					IGUIImage image = item as IGUIImage;
					if (image != null && image.Sprite.ID != item.ID)
					{
						line += " sprite " + SpriteName(image.Sprite);
					}
					IGUITextField text = item as IGUITextField;
					if (text != null)
					{
						line += " \"" + text.Text + "\"";
					}
					output.WriteLine(line);
				}
			}
			foreach (GUIText text in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
			{
				if (text.enabled)
				{
					output.WriteLine("guiText " + text.name + " \"" + text.text + "\"");
				}
			}
			if (Engine.GUIControls.Count > 0)
			{
				output.WriteLine("onGUI");
			}
			foreach ((string kind, Rect rect, string text) in Engine.GUIControls)
			{
				output.WriteLine("  " + kind + " " + Format(rect) + (text != null ? " \"" + text + "\"" : ""));
			}
		}

		// The last shown preset with a visible item of that id wins (dialogs come after the screen
		// below them); a button's rect includes its border. An OnGUI control with that text, drawn
		// over everything, wins over them. False when no item or control has that id.
		bool FindItem(string itemId, out Rect rect)
		{
			bool found = false;
			rect = new Rect();
			foreach (GUIPreset preset in ShownPresets())
			{
				foreach (IGUIItem item in VisibleItems(preset))
				{
					if (item.ID == itemId)
					{
						GUIButton button = preset.GetButton(itemId);
						rect = button != null ? button.ButtonRect : item.ScreenRect;
						found = true;
					}
				}
			}
			foreach ((string kind, Rect controlRect, string text) in Engine.GUIControls)
			{
				if (text == itemId)
				{
					rect = controlRect;
					found = true;
				}
			}
			return found;
		}

		// Presets that are shown or have an item shown on its own, in the order they were loaded.
		static List<GUIPreset> ShownPresets()
		{
			List<GUIPreset> shown = new List<GUIPreset>();
			GUIManager manager = (GUIManager)UnityEngine.Object.FindObjectOfType(typeof(GUIManager));
			if (manager == null)
			{
				return shown;
			}
			foreach (GUIPreset preset in (List<GUIPreset>)Field(manager, "guiPresets"))
			{
				if (preset.Enabled || VisibleItems(preset).Count > 0)
				{
					shown.Add(preset);
				}
			}
			return shown;
		}

		// A group's or scroll box's visible rows (made at run time, so not in the preset) come after it.
		static List<IGUIItem> VisibleItems(GUIPreset preset)
		{
			List<IGUIItem> visible = new List<IGUIItem>();
			foreach (IGUIItem item in ((List<IGUIItem>)Field(preset, "items")).FindAll(item => item.FullyEnabled))
			{
				visible.Add(item);
				foreach (GUIGroupItem row in Rows(item))
				{
					if (row.Item.FullyEnabled)
					{
						visible.Add(row.Item);
					}
				}
			}
			return visible;
		}

		static List<GUIGroupItem> Rows(IGUIItem item)
		{
			return item is GUIGroup ? (List<GUIGroupItem>)Field(item, "items") : new List<GUIGroupItem>();
		}

		// HideGui switches off a sprite manager's renderer. An item with no sprite of its own (a rect,
		// a group) is drawn while any of its preset's sprite managers draws.
		static bool Drawn(GUIPreset preset, IGUIItem item)
		{
			List<GUISpriteSManager> managers = SpriteManagers(new List<IGUIItem> { item });
			if (managers.Count == 0)
			{
				managers = SpriteManagers((List<IGUIItem>)Field(preset, "items"));
			}
			return managers.Count == 0 || managers.Exists(manager => manager.GetComponent<MeshRenderer>().enabled);
		}

		static List<GUISpriteSManager> SpriteManagers(List<IGUIItem> items)
		{
			List<GUISpriteSManager> managers = new List<GUISpriteSManager>();
			foreach (IGUIItem item in items)
			{
				if (item is IGUIImage image && image.Sprite is GUISpriteS)
				{
					managers.Add((GUISpriteSManager)Field(image.Sprite, "spriteManager"));
				}
				else if (item is GUITextField && Field(item, "font") is GUIFontS font)
				{
					managers.Add(font.SpriteManager);
				}
			}
			return managers;
		}

		// An image shows another sprite: the preset sprite of that name, else (a copy under a new
		// name) the preset sprite with the same texture coordinates.
		static string SpriteName(IGUISprite sprite)
		{
			GUIManager manager = (GUIManager)UnityEngine.Object.FindObjectOfType(typeof(GUIManager));
			string name = sprite.ID;
			foreach (GUIPreset preset in (List<GUIPreset>)Field(manager, "guiPresets"))
			{
				foreach (IGUISprite named in (List<IGUISprite>)Field(preset, "sprites"))
				{
					if (named.ID == sprite.ID)
					{
						return named.ID;
					}
					if (named.UVRect == sprite.UVRect)
					{
						name = named.ID;
					}
				}
			}
			return name;
		}

		static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		static string Format(Rect r)
		{
			return "(" + Number(r.x) + ", " + Number(r.y) + ", " + Number(r.width) + ", " + Number(r.height) + ")";
		}

		static string Format(Vector3 v)
		{
			return "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")";
		}

		static string Number(float f)
		{
			return (f + 0f).ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
