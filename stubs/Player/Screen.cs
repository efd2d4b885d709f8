// Stand-in for the device's screen: lists the shown GUI (presets and their visible items) and finds an item to press.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace PlayerHost
{
	public sealed partial class Commands
	{
		// Prints "level <name>", then for each shown preset "preset <id>" and one line per visible
		// item: "  <id> (x, y, width, height)", " button" if it can be pressed, and its text in quotes.
		partial void Show(ref string error)
		{
			error = null;
			output.WriteLine("level " + Application.loadedLevelName);
			foreach (GUIPreset preset in ShownPresets())
			{
				output.WriteLine("preset " + preset.ID);
				foreach (IGUIItem item in VisibleItems(preset))
				{
					string line = "  " + item.ID + " " + Format(item.ScreenRect);
					if (preset.GetButton(item.ID) != null)
					{
						line += " button";
					}
					IGUITextField text = item as IGUITextField;
					if (text != null)
					{
						line += " \"" + text.Text + "\"";
					}
					output.WriteLine(line);
				}
			}
		}

		// The last shown preset with a visible item of that id wins (dialogs come after the screen
		// below them); a button's rect includes its border.
		partial void FindItem(string itemId, ref Rect rect, ref string error)
		{
			error = "No visible item '" + itemId + "'";
			foreach (GUIPreset preset in ShownPresets())
			{
				foreach (IGUIItem item in VisibleItems(preset))
				{
					if (item.ID == itemId)
					{
						GUIButton button = preset.GetButton(itemId);
						rect = button != null ? button.ButtonRect : item.ScreenRect;
						error = null;
					}
				}
			}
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

		static List<IGUIItem> VisibleItems(GUIPreset preset)
		{
			return ((List<IGUIItem>)Field(preset, "items")).FindAll(item => item.FullyEnabled);
		}

		static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		static string Format(Rect r)
		{
			return "(" + Number(r.x) + ", " + Number(r.y) + ", " + Number(r.width) + ", " + Number(r.height) + ")";
		}

		static string Number(float f)
		{
			return f.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
