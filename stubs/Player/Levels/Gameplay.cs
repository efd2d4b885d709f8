// Stand-in for the scene files of the gameplay levels (each Job's levelName): one plain level that serves them all, with what the gameplay scripts look up and no geometry.
//
// The car drives along z in the plane x = 0; it is not in the level: GameplayManager.StartGameplay builds it at
// StartCheckpoint as "Car_0<n>(Clone)" (n = the profile's car). Objects, by name, at (0, 0, z) unless said:
//   StartCheckpoint 0, Screw 10, the collectables of the level's Collect job at 20, 24, ... (level_farm Chicken1..3,
//   level_canyon Dwarf1..4, level_harbour Can1..5), PowerUpChest 60,
//   Checkpoint 70, Barrel 90, Spikes 100, Train 110, Finish 150 (Stop is its child, the finish trigger), Ground (a
//   solid box from z -50 to 250 whose top is where the wheels of a car at y 0 rest), CameraIntro (path "intro").
// So "move Car_01(Clone) Screw" picks up the screw and "move Car_01(Clone) Stop" finishes. Triggers are 2 x 2 x 2
// boxes at the object: the car's body meets each one at its position and none of the others.
// Start runs in the order of adding: the GameManager (its Start creates the car through StartGameplay) comes
// before GameplayManager (whose Start puts the NoDeath bomb on the car) and before the camera.
// The HUD per control type (gameplay_buttons1, gameplay_buttons2: steering and pedals on swapped sides;
// gameplay_tilt) holds its buttons and takes the rest from gameplay_hud; under tilt the accelerometer steers, so
// the turn buttons GUIScriptGame needs have no area there.
using UnityEngine;

namespace PlayerHost
{
	static class GameplayLevel
	{
		[Level("level_TUTORIAL_1", 7)] static void Tutorial() { Build("level_TUTORIAL_1"); }
		[Level("level_farm", 8)] static void Farm() { Build("level_farm"); }
		[Level("level_hills", 9)] static void Hills() { Build("level_hills"); }
		[Level("level_quarry", 10)] static void Quarry() { Build("level_quarry"); }
		[Level("level_bridge", 11)] static void Bridge() { Build("level_bridge"); }
		[Level("level_canyon", 12)] static void Canyon() { Build("level_canyon"); }
		[Level("level_harbour", 13)] static void Harbour() { Build("level_harbour"); }
		[Level("level_ramps", 14)] static void Ramps() { Build("level_ramps"); }

		static void Build(string levelName)
		{
			Game.AddGameManager();
			Game.AddGUI();

			GameObject gameplay = new GameObject("Gameplay");
			gameplay.AddComponent<GameplayManager>();
			GUIGameplay gui = gameplay.AddComponent<GUIGameplay>();
			// presets[0] is the HUD, replaced by the one of the profile's control type.
			gui.presets = new string[] { "gameplay_buttons1", "pause", "counting", "autopilot", "autopilot_jumpin", "shop_toolbar" };
			gui.gameplayPresets = new GameplayPreset[]
			{
				Hud(ControlType.Buttons1, "gameplay_buttons1"),
				Hud(ControlType.Buttons2, "gameplay_buttons2"),
				Hud(ControlType.Tilt, "gameplay_tilt")
			};

			Game.AddCamera();
			new GameObject("ParticlesProxy").AddComponent<ParticlesProxy>();

			new GameObject("StartCheckpoint").AddComponent<StartCheckpoint>();
			GameObject ground = new GameObject("Ground");
			ground.tag = "pGrass";
			ground.transform.position = new Vector3(0f, -2f, 100f);
			ground.AddComponent<Collider>().size = new Vector3(10f, 1f, 300f);

			Item("Screw", 10f, ItemType.Screw, CollectableType.Chicken).tag = "srobka";
			// As many collectables as the level's Collect job asks for, of its kind.
			foreach (Job job in Game.Data.jobs)
			{
				if (job.levelName == levelName && job.type == JobType.Collect)
				{
					for (int i = 0; i < job.value; i++)
					{
						Item(job.collectableType.ToString() + (i + 1), 20f + 4f * i, ItemType.Collectable, job.collectableType);
					}
				}
			}

			GameObject chest = Game.Trigger("PowerUpChest", new Vector3(0f, 0f, 60f));
			chest.tag = "powerup";
			chest.AddComponent<MeshRenderer>();
			PowerUpChest powerUps = chest.AddComponent<PowerUpChest>();
			powerUps.nitro = powerUps.jump = powerUps.fly = powerUps.jetPack = true;

			GameObject checkpoint = Game.Trigger("Checkpoint", new Vector3(0f, 0f, 70f));
			checkpoint.tag = "checkpoint";
			checkpoint.AddComponent<CheckpointHandler>();
			GameObject flag = Game.Child(checkpoint, "Flag", Vector3.zero);
			AnimationClip wave = new AnimationClip();
			wave.name = "wave";
			flag.AddComponent<Animation>().clip = wave;
			flag.AddComponent<ParticleSystem>();

			GameObject barrel = Game.Trigger("Barrel", new Vector3(0f, 0f, 90f));
			barrel.AddComponent<MeshRenderer>();
			barrel.AddComponent<ExplosiveBarrel>();

			GameObject spikes = Game.Trigger("Spikes", new Vector3(0f, 0f, 100f));
			KolceKiller killer = spikes.AddComponent<KolceKiller>();
			killer.anim = spikes.AddComponent<Animation>();
			foreach (string clip in new string[] { "birth", "idle_on", "death", "idle_off" })
			{
				killer.anim.AddClip(new AnimationClip(), clip);
			}
			killer.glow = Game.Child(spikes, "Glow", Vector3.zero).AddComponent<MeshRenderer>();

			Game.Trigger("Train", new Vector3(0f, 0f, 110f)).AddComponent<TrainKiller>();

			// The camera looks at the parent once the car is through; the bomb of a NoDeath job
			// ignores the trigger by its tag.
			GameObject finish = new GameObject("Finish");
			finish.transform.position = new Vector3(0f, 0f, 150f);
			GameObject stop = Game.Trigger("Stop", new Vector3(0f, 0f, 150f));
			stop.tag = "ignorebomb";
			stop.transform.parent = finish.transform;
			stop.AddComponent<Stop>();
			stop.AddComponent<FinalShot>().wskazowka = Game.Child(stop, "Target", Vector3.zero).transform;
			Game.Child(stop, "Fireworks", Vector3.zero).AddComponent<ParticleSystem>();

			// Over the track from the start to the finish, then down to the car.
			CameraPath intro = new CameraPath();
			intro.id = "intro";
			intro.waypoints = new CameraWaypoint[]
			{
				Waypoint("IntroFinish", new Vector3(15f, 6f, 150f), "Finish", 2f),
				Waypoint("IntroStart", new Vector3(15f, 4f, 0f), "StartCheckpoint", 2f)
			};
			new GameObject("CameraIntro").AddComponent<CameraIntro>().paths = new CameraPath[] { intro };
			RunLevel.Build(levelName);
			LevelElements.Build();
		}

		static GameplayPreset Hud(ControlType controlType, string presetName)
		{
			GameplayPreset preset = new GameplayPreset();
			preset.controlType = controlType;
			preset.presetName = presetName;
			return preset;
		}

		static GameObject Item(string name, float z, ItemType type, CollectableType collectable)
		{
			GameObject item = Game.Trigger(name, new Vector3(0f, 0f, z));
			GetItem getItem = item.AddComponent<GetItem>();
			getItem.itemType = type;
			getItem.collectableType = collectable;
			getItem.particles = new ParticleSystem[] { Game.Particles("PickupSparks") };
			return item;
		}

		static CameraWaypoint Waypoint(string name, Vector3 position, string target, float moveTime)
		{
			CameraWaypoint waypoint = new CameraWaypoint();
			waypoint.position = new GameObject(name).transform;
			waypoint.position.position = position;
			waypoint.target = GameObject.Find(target).transform;
			waypoint.moveTime = moveTime;
			return waypoint;
		}
	}
}
