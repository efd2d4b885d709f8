// Stand-in for the scene file of the level main_menu: the GameManager, the GUI with GUIMainMenu and its three screens, the menu camera rig that the fades go through, and the trucks.
using UnityEngine;

namespace PlayerHost
{
	static class MainMenuLevel
	{
		[Level("main_menu", 2)]
		static void Build()
		{
			Game.AddGameManager();
			Game.AddGUI();

			GUIMainMenu menu = new GameObject("GUIMainMenu").AddComponent<GUIMainMenu>();
			menu.presets = new string[] { "main_menu", "mm_info", "options" };
			menu.soundStart.clip = Game.Clip("mm_start");
			GameURL game = new GameURL();
			game.id = "other_game";
			game.iPhone = "http://store.example/other-game-iphone";
			game.iPad = "http://store.example/other-game-ipad";
			menu.gameUrls = new GameURL[] { game };

			// Nothing in this level sets GameManager.CameraTarget, which CameraControl needs, so
			// the fades go through the menu camera rig.
			GameObject rig = new GameObject("CameraRig");
			GameObject camera = new GameObject("MainCamera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.transform.parent = rig.transform;
			camera.transform.localPosition = new Vector3(0f, 100f, 0f);
			CameraMovement movement = rig.AddComponent<CameraMovement>();
			movement.cam = camera.transform;
			movement.cameraEffectsShader = Shader.Find("CameraEffects");

			Cars.AddMenuTrucks();
		}
	}
}
