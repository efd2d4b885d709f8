// Stand-in for the scene file of the level stats: the GameManager, the GUI with GUIStats (its three presets, blank particle systems and sounds), and the main camera with CameraControl.
using UnityEngine;

namespace PlayerHost
{
	static class StatsLevel
	{
		[Level("stats", 5)]
		static void Build()
		{
			Game.AddGameManager();
			Game.AddGUI();

			GameObject screen = new GameObject("GUIStats");
			GUIStats stats = screen.AddComponent<GUIStats>();
			stats.presets = new string[] { "stats", "stats_menu", "stats_icons" };
			stats.particlesPrefab = Game.Particles("StatsParticles");
			for (int i = 0; i < stats.particlesStars.Length; i++)
			{
				GameObject star = new GameObject("StarParticles" + (i + 1));
				star.transform.parent = screen.transform;
				stats.particlesStars[i] = star.AddComponent<ParticleSystem>();
			}
			stats.soundNoStars.clip = Game.Clip("stats_no_stars");
			stats.soundStar.clip = Game.Clip("stats_star");
			stats.soundLabel.clip = Game.Clip("stats_label");
			stats.soundProgress.clip = Game.Clip("stats_progress");

			// GUIStats.Start sets GameManager.CameraTarget, so it comes before the camera.
			Game.AddCamera();
		}
	}
}
