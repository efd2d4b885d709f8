// Stand-in for the scene file of the level splash, the first level: TinyTrucks with its images (blank materials), particle systems and sound, the GameManager, and the main camera with CameraControl.
using UnityEngine;

namespace PlayerHost
{
	static class SplashLevel
	{
		static readonly string[] Images = { "splash_publisher", "splash_studio", "splash_title" };

		[Level("splash", 0)]
		static void Build()
		{
			Game.AddGameManager();

			// TinyTrucks.Start sets GameManager.CameraTarget, so it comes before the camera.
			GameObject splash = new GameObject("TinyTrucks");
			splash.AddComponent<MeshRenderer>();
			TinyTrucks trucks = splash.AddComponent<TinyTrucks>();
			trucks.images = new Material[Images.Length];
			for (int i = 0; i < Images.Length; i++)
			{
				trucks.images[i] = new Material(Shader.Find("Unlit/Texture"));
				trucks.images[i].name = Images[i];
			}
			trucks.cars = Particles("Cars", splash);
			trucks.smoke = Particles("Smoke", splash);
			trucks.sound.clip = Game.Clip("splash_cars");

			trucks.myCamera = Game.AddCamera().camera;
		}

		static ParticleSystem Particles(string name, GameObject parent)
		{
			GameObject particles = new GameObject(name);
			particles.transform.parent = parent.transform;
			return particles.AddComponent<ParticleSystem>();
		}
	}
}
