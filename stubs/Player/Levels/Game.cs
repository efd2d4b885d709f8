// Stand-in for what every scene of the game shares: the GameData asset (the game's inspector tables), the GameManager, the GUI with its camera, the main camera with CameraControl, and the AudioManager prefab.
//
// For the level setups (one short file per level, like Intro.cs):
//
//   Game.AddGameManager()   a GameManager (gameData = Game.Data, audioManagerPrefab = Game.AudioManagerPrefab)
//   Game.AddGUI()           the object "GUI": its Camera (the GUI camera) and the GUIManager with the shaders;
//                           the level's GUIPresetManager (GUIMainMenu, GUISelectJob, ...) goes on an object of its own
//   Game.AddCamera()        the object "MainCamera" (tag MainCamera): Camera + CameraControl, camMode[0..14]
//   Game.Data               the one GameData every level shares (an asset, so IAP prices set at run time stay)
//
// Start runs in the order things were added, and CameraControl.Start reads GameManager.CameraTarget: add the
// camera after the object whose Start sets it (GUISelectJob, GUIShop, GUIStats, TinyTrucks; in gameplay
// GameManager.Start via StartGameplay, so there the GameManager must come before the GameplayManager and the
// camera). A level with a camera needs a SetMode before its first LateUpdate too. Without a camera,
// GameManager.LoadLevel loads at once instead of fading.
//
// Build indices, so that the level files do not collide: splash 0, intro 1, main_menu 2, menu_select_level 3,
// menu_garaz 4, stats 5, loading_screen 6, then the gameplay levels from 7 in the order of
// Game.Data.gameplayLevels (level_TUTORIAL_1 7 ... level_ramps 14).
//
// GUI data (src/Resources/gui): every image uses the atlas "gui" (config atlas_name: gui), except the gameplay
// presets pause, counting, autopilot and autopilot_jumpin (atlas of the same name) and shop_toolbar (atlas
// buttons_cash): HideGui looks for those sprite managers. Fonts: font16 (the default), font22, font40, each a
// monospaced BMFont of printable ASCII (glyph width half the size) with a texture of the same name. Rects are
// in 480 x 320.
//
// The car prefabs under Resources/Cars, GameData.carComponents, bombPrefab and blobShadowPrefab are in Cars.cs; the
// gameplay levels (one setup for every job's level, with the CameraIntro path "intro") in Gameplay.cs.
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
	public static class Game
	{
		/// <summary>
		/// Every GUI clip name that the game's code plays (GUI group), and the gameplay ones.
		/// </summary>
		static readonly string[] GuiSounds =
		{
			"gui_default_click", "gui_default_back", "gui_no", "gui_bad_news", "gui_bouncingplay", "gui_buycar",
			"gui_design_attache", "gui_garage_refill_nitro", "gui_garage_upgrade", "gui_garage_upgradeformoney",
			"gui_levelUpShow", "gui_shop_getcash", "open_tutorial", "stats_showItem"
		};
		static readonly string[] GameplaySounds = { "count_down", "count_down_go" };

		public static GameManager AddGameManager()
		{
			GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
			manager.gameData = Data;
			manager.audioManagerPrefab = AudioManagerPrefab;
			return manager;
		}

		public static GUIManager AddGUI()
		{
			GameObject gui = new GameObject("GUI");
			Camera guiCamera = gui.AddComponent<Camera>();
			GUIManager manager = gui.AddComponent<GUIManager>();
			manager.guiCamera = guiCamera;
			manager.fadeShader = Shader.Find("GUI/Fade");
			manager.guiShader = Shader.Find("GUI/Sprite");
			return manager;
		}

		/// <summary>
		/// camMode has an entry for each CameraMode value and for 13 and 14, which CameraControl
		/// uses itself; the car drives along z in the plane x = 0, so the camera looks from the side.
		/// </summary>
		public static CameraControl AddCamera()
		{
			GameObject camera = new GameObject("MainCamera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			CameraControl control = camera.AddComponent<CameraControl>();
			control.cameraEffectsShader = Shader.Find("CameraEffects");
			control.camMode = new CameraConfiguration[15];
			for (int i = 0; i < control.camMode.Length; i++)
			{
				control.camMode[i] = Mode(new Vector3(15f, 4f, 0f), new Vector3(0f, 1f, 5f));
			}
			control.camMode[(int)CameraMode.MenuAncle] = Mode(new Vector3(8f, 4f, -8f), Vector3.zero);
			control.camMode[(int)CameraMode.ShopSelectCamera] = Mode(new Vector3(6f, 2f, -6f), Vector3.zero);
			control.camMode[(int)CameraMode.ShopUpgradeCamera] = Mode(new Vector3(4f, 2f, -5f), new Vector3(0f, 0f, 1f));
			control.camMode[(int)CameraMode.ShopArgadeCamera] = Mode(new Vector3(5f, 3f, 0f), Vector3.zero);
			control.camMode[(int)CameraMode.StatsDialog] = Mode(new Vector3(8f, 3f, 4f), Vector3.zero);
			control.camMode[(int)CameraMode.Stop] = Mode(new Vector3(10f, 3f, -6f), Vector3.zero);
			control.camMode[(int)CameraMode.Expose] = Mode(new Vector3(6f, 2f, 6f), Vector3.zero);
			return control;
		}

		static CameraConfiguration Mode(Vector3 shift, Vector3 cameraTarget)
		{
			CameraConfiguration mode = new CameraConfiguration();
			mode.shift = shift;
			mode.cameraTarget = cameraTarget;
			return mode;
		}

		/// <summary>
		/// The AudioManager prefab: a blank clip for every name the code plays, and the music.
		/// </summary>
		public static AudioManager AudioManagerPrefab
		{
			get
			{
				return Engine.Prefab("AudioManager", prefab =>
				{
					AudioManager audio = prefab.AddComponent<AudioManager>();
					audio.music = Clip("music");
					audio.guiSounds = Clips(GuiSounds);
					audio.gameplaySounds = Clips(GameplaySounds);
				}).GetComponent<AudioManager>();
			}
		}

		static AudioClip[] Clips(string[] names)
		{
			AudioClip[] clips = new AudioClip[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				clips[i] = Clip(names[i]);
			}
			return clips;
		}

		/// <summary>
		/// A blank placeholder clip; the log names it when it plays.
		/// </summary>
		public static AudioClip Clip(string name)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}

		public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
		{
			GameObject child = new GameObject(name);
			child.transform.parent = parent.transform;
			child.transform.localPosition = localPosition;
			return child;
		}

		/// <summary>
		/// A trigger box of 2 x 2 x 2 at position; a setup may resize its collider.
		/// </summary>
		public static GameObject Trigger(string name, Vector3 position)
		{
			GameObject trigger = new GameObject(name);
			trigger.transform.position = position;
			Collider collider = trigger.AddComponent<Collider>();
			collider.isTrigger = true;
			collider.size = new Vector3(2f, 2f, 2f);
			return trigger;
		}

		/// <summary>
		/// A particle system prefab (blank), built once per start.
		/// </summary>
		public static ParticleSystem Particles(string name)
		{
			return Engine.Prefab(name, prefab => prefab.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		}

		/// <summary>
		/// The game's tables, an asset that the GameManager of every level points to.
		/// </summary>
		public static GameData Data
		{
			get
			{
				return Engine.Prefab("GameData", prefab =>
				{
					GameData data = prefab.AddComponent<GameData>();
					FillData(data);
					prefab.AddComponent<JobsOrder>().UpdateSortOrder(data.jobs);
				}).GetComponent<GameData>();
			}
		}

		// Two packs: the second opens at 3 stars. Every job type, and each collectable somewhere.
		// Times are the 3-star and 2-star limits in seconds.
		static void FillData(GameData data)
		{
			data.jobs = new Job[]
			{
				TimeTrial("level_TUTORIAL_1", 20, 30),
				Collect("level_farm", 40, 60, CollectableType.Chicken, 3),
				Race("level_hills", 35, 50),
				Trick("level_quarry", 45, 70, TrickType.Air, 2),
				NoDeath("level_bridge", 30, 45),
				Collect("level_canyon", 50, 75, CollectableType.Dwarf, 4),
				Collect("level_harbour", 50, 75, CollectableType.Can, 5),
				Trick2("level_ramps", 60, 90, TrickType.FrontFlip, 1, TrickType.BackFlip, 1)
			};
			data.jobs[1].cameraPathID = "intro";

			data.jobsPacks = new JobsPack[] { Pack(0, 4, 0, 100), Pack(5, 7, 3, 200) };

			List<string> levels = new List<string>();
			foreach (Job job in data.jobs)
			{
				levels.Add(job.levelName);
			}
			data.gameplayLevels = levels.ToArray();

			data.tricks = new TrickDescriptor[]
			{
				TrickName(TrickType.Air, "trick_air"),
				TrickName(TrickType.FrontFlip, "trick_front_flip"),
				TrickName(TrickType.BackFlip, "trick_back_flip"),
				TrickName(TrickType.WheelyFront, "trick_wheely_front"),
				TrickName(TrickType.WheelyBack, "trick_wheely_back")
			};

			// Car 1 is free; car 9 is the special one (turbo button, special info in the garage).
			data.carsInfo = new CarInfo[]
			{
				Car(1, LockID.None, 2, 2, 2, 0, 0, 1),
				Car(2, LockID.Car2, 3, 3, 2, 1000, 400, 2),
				Car(9, LockID.Car9, 5, 4, 4, 3000, 1200, 4)
			};
			data.carComponents = Cars.Components();
			data.bombPrefab = Cars.BombPrefab();
			data.blobShadowPrefab = Cars.BlobShadowPrefab();

			List<IAPData> purchases = new List<IAPData>();
			int[] screws = { 100, 250, 600, 1500 };
			int[] coins = { 500, 1200, 3000, 8000 };
			string[] prices = { "$0.99", "$1.99", "$4.99", "$9.99" };
			for (int i = 0; i < 4; i++)
			{
				purchases.Add(Purchase(IAPID.Screws1 + i, "screws" + (i + 1), screws[i], prices[i], "iap_item_screws"));
			}
			for (int i = 0; i < 4; i++)
			{
				purchases.Add(Purchase(IAPID.Coins1 + i, "coins" + (i + 1), coins[i], prices[i], "iap_item_coins"));
			}
			for (int i = 0; i < 12; i++)
			{
				purchases.Add(Purchase(IAPID.FullUpgrade1 + i, "full_upgrade" + (i + 1), 1, "$1.99", "iap_item_full_upgrade"));
			}
			data.inAppPurchases = purchases.ToArray();

			// Index = player level; levels past the last one get the last reward.
			data.levelRewards = new LevelReward[]
			{
				new LevelReward(0, 0), new LevelReward(0, 0), new LevelReward(200, 20), new LevelReward(300, 30),
				new LevelReward(400, 40), new LevelReward(500, 50), new LevelReward(600, 60)
			};

			data.leaderboards = new GameCenterLeaderboard[]
			{
				new GameCenterLeaderboard(0, "leaderboard_pack1"),
				new GameCenterLeaderboard(1, "leaderboard_pack2")
			};
			foreach (GameCenterAchievement achievement in data.achievements)
			{
				achievement.gameCenterID = "achievement_" + achievement.achievementType.ToString().ToLowerInvariant();
			}
		}

		static Job NewJob(string levelName, JobType type, int time, int time2Stars)
		{
			Job job = new Job();
			job.levelName = levelName;
			job.type = type;
			job.time = time;
			job.time2Stars = time2Stars;
			job.jobPoints = 10;
			return job;
		}

		static Job TimeTrial(string levelName, int time, int time2Stars)
		{
			return NewJob(levelName, JobType.TimeTrial, time, time2Stars);
		}

		static Job Race(string levelName, int time, int time2Stars)
		{
			return NewJob(levelName, JobType.Race, time, time2Stars);
		}

		static Job NoDeath(string levelName, int time, int time2Stars)
		{
			return NewJob(levelName, JobType.NoDeath, time, time2Stars);
		}

		static Job Collect(string levelName, int time, int time2Stars, CollectableType collectable, int count)
		{
			Job job = NewJob(levelName, JobType.Collect, time, time2Stars);
			job.collectableType = collectable;
			job.value = count;
			return job;
		}

		static Job Trick(string levelName, int time, int time2Stars, TrickType trick, int count)
		{
			Job job = NewJob(levelName, JobType.Trick, time, time2Stars);
			job.trickType = trick;
			job.value = count;
			return job;
		}

		static Job Trick2(string levelName, int time, int time2Stars, TrickType trick, int count, TrickType trick2, int count2)
		{
			Job job = NewJob(levelName, JobType.Trick2, time, time2Stars);
			job.trickType = trick;
			job.value = count;
			job.trickType2 = trick2;
			job.value2 = count2;
			return job;
		}

		// lockID None: nothing in the game unlocks a JobsPack lock, so the stars alone open a pack.
		static JobsPack Pack(int first, int last, int minStarsCount, int autopilotPrice)
		{
			JobsPack pack = new JobsPack(first, last);
			pack.lockID = LockID.None;
			pack.minStarsCount = minStarsCount;
			pack.autopilotPrice = autopilotPrice;
			return pack;
		}

		static TrickDescriptor TrickName(TrickType type, string translate)
		{
			TrickDescriptor trick = new TrickDescriptor();
			trick.type = type;
			trick.translate = translate;
			return trick;
		}

		// Its parts carry the car's lock. Per list: part 0 (owned from the start) and part 1 for
		// sale, open to screws from a level that differs per list; material has a third.
		static CarInfo Car(int number, LockID lockID, int speed, int acceleration, int handling, int cashPrice, int screwsPrice, int minLevel)
		{
			CarInfo car = new CarInfo();
			car.carNumber = number;
			car.lockID = lockID;
			car.speed = speed;
			car.acceleration = acceleration;
			car.handling = handling;
			car.cashPrice = cashPrice;
			car.screwsPrice = screwsPrice;
			car.minLevel = minLevel;
			car.material = new CarPartInfo[] { Part(lockID, 0, 0, 1), Part(lockID, 100, 40, 2), Part(lockID, 250, 100, 4) };
			car.wheels = new CarPartInfo[] { Part(lockID, 0, 0, 1), Part(lockID, 150, 60, 3) };
			car.front = new CarPartInfo[] { Part(lockID, 0, 0, 1), Part(lockID, 120, 50, 2) };
			car.middle = new CarPartInfo[] { Part(lockID, 0, 0, 1), Part(lockID, 120, 50, 3) };
			car.back = new CarPartInfo[] { Part(lockID, 0, 0, 1), Part(lockID, 120, 50, 4) };
			return car;
		}

		static CarPartInfo Part(LockID lockID, int cashPrice, int screwsPrice, int minLevel)
		{
			CarPartInfo part = new CarPartInfo();
			part.lockID = lockID;
			part.cashPrice = cashPrice;
			part.screwsPrice = screwsPrice;
			part.minLevel = minLevel;
			return part;
		}

		static IAPData Purchase(IAPID id, string name, int count, string price, string translate)
		{
			IAPData iap = new IAPData();
			iap.id = id;
			iap.appStoreID = name;
			iap.debugAppStoreID = "debug_" + name;
			iap.count = count;
			iap.debugPriceString = price;
			iap.translate = translate;
			return iap;
		}
	}
}
