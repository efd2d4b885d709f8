using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// The level elements of the gameplay level (stubs/Player/Levels/Elements.cs), one test per group,
/// each set going as in a run: "move" puts the car (or the roller) at the element.
/// </summary>
public class ElementsTests
{
	const string Car = "Car_01(Clone)";

	/// <summary>
	/// A job of the level started: the intro skipped, the countdown over.
	/// </summary>
	static Session Drive()
	{
		Session s = new Session("level_farm");
		Go(s);
		return s;
	}

	static void Go(Session s)
	{
		s.Run("wait 1", "tap 240 160", "wait 5");
	}

	static Transform Find(string name)
	{
		return GameObject.Find(name).transform;
	}

	[Fact]
	public void LiftsRollersBarsAndBouncingPlatformsMoveToTheirTargetsAndBack()
	{
		using (Session s = Drive())
		{
			Transform lift = Find("Winda");
			Collider cloud = Find("ChmurkaPlatform").collider;
			s.Run("move " + Car + " Winda", "wait 3.5");
			Assert.Equal(4f, lift.position.y);
			// Off the lift, it goes back; the cloud lets a car through from below, holds one from above.
			s.Run("move " + Car + " Chmurka", "wait 3.5");
			Assert.Equal(0f, lift.position.y);
			Assert.False(cloud.enabled);
			s.Run("move " + Car + " Elevator", "wait 0.1");
			Assert.False(GameManager.Car.rigidbody.useGravity);
			s.Run("move " + Car + " ChmurkaTop", "wait 0.1");
			Assert.True(cloud.enabled && GameManager.Car.rigidbody.useGravity);

			Rigidbody roller = Find("Walec").rigidbody;
			s.Run("move " + Car + " WalecStart", "wait 0.1");
			Assert.False(roller.isKinematic);
			s.Run("move Walec WalecStop", "wait 0.1");
			Assert.True(roller.isKinematic);
			// A crash: back at the checkpoint, the roller back at its start.
			s.Run("move " + Car + " Barrel", "wait 1.5");
			Assert.Equal(new Vector3(0f, 6f, 208f), roller.position);

			// No script of the game grabs the bars: the test does, as their caller would.
			RollingBar rolling = Object.FindObjectOfType(typeof(RollingBar)) as RollingBar;
			SlidingBar sliding = Object.FindObjectOfType(typeof(SlidingBar)) as SlidingBar;
			rolling.Grab(1);
			sliding.Grab(1);
			s.Run("wait 1");
			Assert.Equal(84f, Find("roller center").localEulerAngles.y, 3);
			Assert.Equal(20f, Find("slider center").localPosition.x);
			rolling.Grab(0);
			sliding.Grab(2);
			s.Run("wait 1");
			Assert.Equal(new[] { 0, 2 }, new[] { rolling.GetIndex(), sliding.GetIndex() });

			// The car lands on the platform falling at 5 units a second: it gives way, then comes back.
			// A car put on it at rest does not move it.
			Transform platform = Find("PlatformBounce");
			GameManager.Car.rigidbody.velocity = Vector3.zero;
			s.Run("move " + Car + " PlatformBounce", "wait 0.3");
			Assert.Equal(-1.5f, platform.position.y);
			s.Run("move " + Car + " TeleportTarget", "wait 0.1");
			GameManager.Car.rigidbody.velocity = new Vector3(0f, -5f, 0f);
			s.Run("move " + Car + " PlatformBounce", "wait 0.3");
			Assert.True(platform.position.y < -2f);
			s.Run("wait 2");
			Assert.InRange(platform.position.y, -1.5f, -1.4f);

			// So does a falling body in a group of the level.
			s.Run("move " + Car + " TeleportTarget", "add Rigidbody Crate", "add Collider Crate");
			Transform crate = Find("Crate");
			crate.parent = new GameObject("Crates").transform;
			crate.rigidbody.velocity = new Vector3(0f, -5f, 0f);
			s.Run("wait 0.1", "move Crate PlatformBounce", "wait 0.3");
			Assert.True(platform.position.y < -2f);
		}
	}

	[Fact]
	public void PadsAndTheLeverActOnTheCarAndTheLevel()
	{
		using (Session s = Drive())
		{
			s.Run("move " + Car + " Teleport", "wait 0.1");
			Assert.Equal(Find("TeleportTarget").position, GameManager.Car.Position);

			Renderer pad = Find("SpeedChange").renderer;
			s.Run("move " + Car + " SpeedChange", "wait 0.1");
			Assert.Equal((int)(CarState.vMax * 1.4f), CarState.actualVMax);
			s.Run("move " + Car + " TeleportTarget", "wait 2");
			Assert.Equal(CarState.vMax, CarState.actualVMax);
			Assert.False(pad.enabled);
			s.Run("wait 3");
			Assert.True(pad.enabled);

			// While the car stays, the jumper fires again after its cooldown.
			string jumps = s.Run("move " + Car + " Jumper", "wait 2.5");
			Assert.Equal(2, Count(jumps, "[audio] play jumper"));

			s.Run("move " + Car + " Relocator", "wait 0.5");
			FixedJoint carrier = Object.FindObjectOfType(typeof(FixedJoint)) as FixedJoint;
			Assert.Same(GameManager.Car.rigidbody, carrier.connectedBody);
			Assert.True(GameManager.Car.isJoinedToKinematic);
			s.Run("wait 1");
			Assert.False(carrier);
			Assert.False(GameManager.Car.isJoinedToKinematic);
			Vector3 exit = GameManager.Car.rigidbody.velocity;
			Assert.True(exit.z > 0f && exit.y < 0f);

			s.Run("move " + Car + " Wajcha", "wait 0.1");
			Transform wall = Find("WajchaWall");
			Assert.False(Find("Wajcha").renderer.enabled);
			Assert.True(Find("WajchaOn").renderer.enabled);
			Assert.False(wall.renderer.enabled || wall.collider.enabled);
		}
	}

	[Fact]
	public void TheCrystalBreaksAfterItsTimeAndSpikesBarrelAndTrainDestroyTheCar()
	{
		using (Session s = Drive())
		{
			Transform crystal = Find("Crystal");
			s.Run("move " + Car + " Crystal", "wait 0.5");
			Assert.True(crystal.collider.enabled);
			s.Run("wait 0.6");
			Assert.False(crystal.collider.enabled || crystal.renderer.enabled);

			// The spikes kill once they are up; the train comes to the car at its crossing.
			s.Run("move " + Car + " Spikes", "wait 4", "move " + Car + " Barrel", "wait 1.5");
			Transform train = Find("Train");
			s.Run("move " + Car + " TrainStart", "wait 1.3");
			Assert.True(train.position.z > 115f);
			Assert.True(GameManager.Gameplay.ShowAutopilotButton);
			s.Run("wait 1");
			Assert.Equal(110f, train.position.z);
		}
	}

	[Fact]
	public void CameraEffectsParticlesAndSoundsFollowWhatSetsThemGoing()
	{
		using (Session s = Drive())
		{
			// A restart of the level keeps the audio manager, so the ambient sound finds it.
			s.Run("press ui_bt_pause", "wait 1", "press pause_restart", "wait 1");
			Go(s);
			Transform camera = Find("MainCamera");
			s.Run("move " + Car + " CameraChange", "wait 1");
			Assert.Equal(new Vector3(6f, 2f, 6f), camera.position - GameManager.Car.Position);
			Assert.Equal(camera.position, Find("Skybox").position);
			Assert.Equal(GameManager.Car.Position + new Vector3(0f, 18f, 0f), Find("BlobShadow(Clone)").position);

			BlurEffect blur = Object.FindObjectOfType(typeof(BlurEffect)) as BlurEffect;
			Assert.Equal(3, blur.iterations);
			Assert.False(Find("CutCamera").camera.enabled);
			Transform hand = Find("HandCamera");
			Vector3 shaken = hand.localPosition;
			s.Run("wait 0.1");
			Assert.NotEqual(shaken, hand.localPosition);

			s.Run("move " + Car + " JoinParticles", "wait 0.1");
			Assert.Equal(3, Object.FindObjectsOfType(typeof(DestroyAfterSecond)).Length);
			s.Run("wait 1");
			Assert.Empty(Object.FindObjectsOfType(typeof(DestroyAfterSecond)));

			// Once, and again only after a checkpoint restart.
			string actions = s.Run("move " + Car + " DoAction", "wait 0.1", "move " + Car + " CameraChange", "wait 0.1", "move " + Car + " DoAction", "wait 0.1");
			Assert.True(Find("DoActionParticles").particleSystem.isPlaying);
			actions += s.Run("move " + Car + " Barrel", "wait 1.5", "move " + Car + " DoAction", "wait 0.1");
			Assert.Equal(2, Count(actions, "[audio] play do_action"));

			// The engine's pitch climbs by steps with the spin of the wheels, the smoke with the speed.
			EngineRun engine = Find("EngineSound").GetComponent<EngineRun>();
			Smoking smoking = Object.FindObjectOfType(typeof(Smoking)) as Smoking;
			(Object.FindObjectOfType(typeof(WheelColBack)) as WheelColBack).rigidbody.angularVelocity = new Vector3(40f, 0f, 0f);
			GameManager.Car.rigidbody.velocity = new Vector3(0f, 0f, 20f);
			s.Run("wait 0.4");
			Assert.Equal(0.9f, GameManager.AudioManager.GetVoice(engine.run).pitch, 3);
			Assert.True(smoking.ps.emissionRate > 10f);

			// Pause holds the shake, the trail, the smoke and the lift's animation; sound off stops
			// the engine and the ambient sound, sound on starts them again.
			s.Run("press ui_bt_pause", "wait 1");
			Vector3 held = hand.localPosition;
			Assert.Equal(float.PositiveInfinity, Find("RollerTrail(Clone)").GetComponent<TrailRenderer>().time);
			Assert.Equal(0f, smoking.ps.playbackSpeed);
			Assert.False(Find("WindaAnimation").animation["lift"].enabled);
			AudioSource ambient = Find("Ambient").audio;
			s.Run("press pause_sound", "wait 0.1");
			Assert.False(ambient.isPlaying || engine.run.IsPlaying);
			s.Run("press pause_sound", "wait 0.1");
			Assert.True(ambient.isPlaying && engine.run.IsPlaying);
			Assert.Equal(held, hand.localPosition);
		}
	}
}
