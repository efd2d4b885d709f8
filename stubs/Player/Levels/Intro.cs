// Stand-in for the scene file of the level intro: a game object holding the Intro script.
using UnityEngine;

namespace PlayerHost
{
	static class IntroLevel
	{
		[Level("intro", 1)]
		static void Build()
		{
			new GameObject("Intro").AddComponent<Intro>();
		}
	}
}
