// Stand-in for the scene file of the level menu_select_level: the GameManager, the GUI with GUISelectJob and its four presets, and the menu camera.
using UnityEngine;

namespace PlayerHost
{
	static class SelectLevelLevel
	{
		[Level("menu_select_level", 3)]
		static void Build()
		{
			Game.AddGameManager();
			Game.AddGUI();

			GUISelectJob select = new GameObject("GUISelectJob").AddComponent<GUISelectJob>();
			select.presets = new string[] { "shop_toolbar", "stage_buttons", "main_menu_pack", "main_menu_stages" };

			// After GUISelectJob, whose Start sets the camera target and the MenuAncle mode.
			Game.AddCamera();
		}
	}
}
