// Stand-in for the scene file of the level loading_screen: a game object holding the LoadingScreen script.
using UnityEngine;

namespace PlayerHost
{
	static class LoadingScreenLevel
	{
		[Level("loading_screen", 6)]
		static void Build()
		{
			new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		}
	}
}
