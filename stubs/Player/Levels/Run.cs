// Stand-in for what the tutorial level's scene has beyond Gameplay.cs: its TutorialTrigger.
//
// level_TUTORIAL_1 has, besides the steering tutorial at go, a TutorialTrigger at (0, 0, 45), between the
// collectables and the PowerUpChest: "move Car_01(Clone) TutorialTrigger" shows the spring's tutorial
// (tutorial_jump) once. Its box is 1 deep along z, so only the car's body meets it, not the wheels 1.5
// ahead and behind: a car put there enters it once. Tagged ignorebomb, as a marker that the bomb of a
// NoDeath job leaves alone.
// The ghost recordings are not part of the level: the player's own ghost is in the data folder
// (Application.persistentDataPath), the game's race ghost and autopilot runs in src/Resources/ghosts.
using UnityEngine;

namespace PlayerHost
{
	static class RunLevel
	{
		public static void Build(string levelName)
		{
			if (levelName == "level_TUTORIAL_1")
			{
				GameObject trigger = Game.Trigger("TutorialTrigger", new Vector3(0f, 0f, 45f));
				trigger.tag = "ignorebomb";
				trigger.GetComponent<Collider>().size = new Vector3(2f, 2f, 1f);
				trigger.AddComponent<TutorialTrigger>().tutorialType = GUITutorialType.PowerUpJump;
			}
		}
	}
}
