// Stand-in for the scene file of the level loading_screen: the GameManager (every scene has one; its Start makes the audio manager that the next level finds in its
// first Awakes) and a game object holding the LoadingScreen script.
using UnityEngine;

namespace PlayerHost
{
	static class LoadingScreenLevel
	{
		[Level("loading_screen", 6)]
		static void Build()
		{
			Game.AddGameManager();
			new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		}
	}
}
