// Stand-in for the level elements of the gameplay scenes: one of each element script, with the inspector values and children it reads, and blank placeholders for art.
//
// Gameplay.cs calls LevelElements.Build() at the end of its level. The car reaches each element with
// "move Car_01(Clone) <name>". On the track (x = 0), at z (triggers are boxes of 2 x 2 x 2 unless said):
//   TrainStart 120 (starts the level's "Train" of Gameplay.cs, which gets its SphereCollider here and slides to z 120),
//   Teleport 160 (to TeleportTarget, z 245), SpeedChange 165, Jumper 170, Relocator 175 (joins the car to a body
//   that moves to RelocatorTarget, 5 lower and 10 on; the joint moves nothing, so the car stays where it is and is
//   let go with the body's velocity, falling), Winda 180 (a lift whose trigger is 12 high;
//   up 4 to WindaTop, child WindaAnimation loops "lift" and pauses with the game), Elevator 185, Crystal 190 (solid,
//   tag pCrystal), Chmurka 195 (trigger 14 high; ChmurkaTop marks 5 above it, ChmurkaPlatform is the cloud at 4),
//   PlatformBounce 200 (solid, under the wheels), WalecStart 205 (frees the roller Walec, at y 6 z 208, a
//   kinematic tag "Walec" with a Trailer; WalecStop at y 6 z 225 freezes it: "move Walec WalecStop" stands in
//   for its rolling), Wajcha 212 (the lever; WajchaOn the lever thrown, WajchaWall the wall it opens at 216),
//   JoinParticles 220 (spawns JoinSparks, which DestroyAfterSecond removes), DoAction 225, CameraChange 230
//   (camera mode Expose), TeleportTarget 245.
// Beside the track (x = -20): RollingBar 170 and SlidingBar 190 (three blank items each, shown), MenuRotation 210
// (a spinning prop), CutCamera 230 with the child HandCamera (ChangeMainCam, CameraHandShake, BlurEffect),
// Ambient 240 (AmbientSound with a looping AudioSource). Skybox follows MainCamera.
// Sound clips are named after their element, so the log shows "[audio] play <element>".
using UnityEngine;

namespace PlayerHost
{
	static class LevelElements
	{
		public static void Build()
		{
			GameObject train = GameObject.Find("Train");
			SphereCollider trainBody = train.AddComponent<SphereCollider>();
			trainBody.radius = 1f;
			trainBody.enabled = false;
			TrainStart trainStart = Game.Trigger("TrainStart", new Vector3(0f, 0f, 120f)).AddComponent<TrainStart>();
			trainStart.train = train.transform;
			trainStart.target = trainStart.transform;

			GameObject teleport = Game.Trigger("Teleport", new Vector3(0f, 0f, 160f));
			Teleport teleporter = teleport.AddComponent<Teleport>();
			teleporter.target = Marker("TeleportTarget", new Vector3(0f, 0f, 245f)).transform;
			teleporter.particles = Game.Particles("TeleportFlash");
			teleporter.sound.clip = Game.Clip("teleport");

			GameObject speed = Game.Trigger("SpeedChange", new Vector3(0f, 0f, 165f));
			speed.AddComponent<MeshRenderer>();
			speed.AddComponent<SpeedChange>().sound.clip = Game.Clip("speed_change");

			GameObject jumper = Game.Trigger("Jumper", new Vector3(0f, 0f, 170f));
			jumper.AddComponent<MeshRenderer>();
			jumper.AddComponent<Rigidbody>().useGravity = false;
			jumper.AddComponent<Jumper>().sound.clip = Game.Clip("jumper");

			Relocator relocator = Game.Trigger("Relocator", new Vector3(0f, 0f, 175f)).AddComponent<Relocator>();
			relocator.target = Marker("RelocatorTarget", new Vector3(0f, -5f, 185f)).transform;
			relocator.time = 1f;
			relocator.sound.clip = Game.Clip("relocator");

			GameObject lift = Game.Trigger("Winda", new Vector3(0f, 0f, 180f));
			lift.tag = "ignorebomb";
			lift.GetComponent<Collider>().size = new Vector3(4f, 12f, 2f);
			lift.AddComponent<MeshRenderer>();
			Winda winda = lift.AddComponent<Winda>();
			winda.targetTran = Marker("WindaTop", new Vector3(0f, 4f, 180f)).transform;
			winda.time = 2;
			GameObject liftAnimation = Game.Child(lift, "WindaAnimation", Vector3.zero);
			AnimationClip liftClip = new AnimationClip();
			liftClip.name = "lift";
			liftAnimation.AddComponent<Animation>().clip = liftClip;
			liftAnimation.AddComponent<AnimationPauseScript>();
			winda.elevatorAnimation = liftAnimation;

			Elevator elevator = Game.Trigger("Elevator", new Vector3(0f, 0f, 185f)).AddComponent<Elevator>();
			elevator.power = 20;
			elevator.direction = Vector3.up;

			GameObject crystal = Solid("Crystal", new Vector3(0f, 0f, 190f), new Vector3(2f, 2f, 2f));
			crystal.tag = "pCrystal";
			Crystal breakable = crystal.AddComponent<Crystal>();
			breakable.time = 1f;
			breakable.ps = new ParticleSystem[] { Game.Particles("CrystalShards") };
			breakable.sound.clip = Game.Clip("crystal");

			GameObject cloud = Game.Trigger("Chmurka", new Vector3(0f, 0f, 195f));
			cloud.tag = "ignorebomb";
			cloud.GetComponent<Collider>().size = new Vector3(4f, 14f, 2f);
			Game.Child(cloud, "ChmurkaTop", new Vector3(0f, 5f, 0f));
			GameObject cloudPlatform = Game.Child(cloud, "ChmurkaPlatform", new Vector3(0f, 4f, 0f));
			cloudPlatform.AddComponent<MeshRenderer>();
			Collider cloudCollider = cloudPlatform.AddComponent<Collider>();
			cloudCollider.size = new Vector3(4f, 0.5f, 2f);
			cloudCollider.enabled = false;
			cloud.AddComponent<Chmurka>().platformCol = cloudCollider;

			Solid("PlatformBounce", new Vector3(0f, -1.5f, 200f), new Vector3(4f, 0.5f, 2f)).AddComponent<PlatformBounce>();

			GameObject roller = Solid("Walec", new Vector3(0f, 6f, 208f), new Vector3(2f, 2f, 2f));
			roller.tag = "Walec";
			roller.AddComponent<Rigidbody>().isKinematic = true;
			roller.AddComponent<Trailer>().trail = Engine.Prefab("RollerTrail", prefab => prefab.AddComponent<TrailRenderer>()).transform;
			Game.Trigger("WalecStart", new Vector3(0f, 0f, 205f)).AddComponent<WalecStart>().walec = roller.rigidbody;
			Game.Trigger("WalecStop", new Vector3(0f, 6f, 225f)).AddComponent<WalecStop>().walec = roller.rigidbody;

			GameObject lever = Game.Trigger("Wajcha", new Vector3(0f, 0f, 212f));
			lever.AddComponent<MeshRenderer>();
			Wajcha wajcha = lever.AddComponent<Wajcha>();
			MeshRenderer leverOn = Game.Child(lever, "WajchaOn", Vector3.zero).AddComponent<MeshRenderer>();
			leverOn.enabled = false;
			wajcha.wajcha2 = leverOn.transform;
			wajcha.wall = Solid("WajchaWall", new Vector3(0f, 0f, 216f), new Vector3(4f, 4f, 1f)).transform;
			wajcha.explosion = new ParticleSystem[] { Game.Particles("WallExplosion") };
			wajcha.switchWajcha = new ParticleSystem[] { Game.Particles("LeverSparks") };
			wajcha.sound.clip = Game.Clip("wajcha");

			JoinParticles join = Game.Trigger("JoinParticles", new Vector3(0f, 0f, 220f)).AddComponent<JoinParticles>();
			join.particles = new ParticleSystem[]
			{
				Engine.Prefab("JoinSparks", prefab =>
				{
					prefab.AddComponent<ParticleSystem>();
					prefab.AddComponent<DestroyAfterSecond>();
				}).GetComponent<ParticleSystem>()
			};

			GameObject action = Game.Trigger("DoAction", new Vector3(0f, 0f, 225f));
			DoAction doAction = action.AddComponent<DoAction>();
			doAction.playSound = true;
			doAction.playParticle = true;
			doAction.particle = new ParticleSystem[] { Game.Child(action, "DoActionParticles", Vector3.zero).AddComponent<ParticleSystem>() };
			doAction.sound = new Sound(AudioGroupID.LevelElement);
			doAction.sound.clip = Game.Clip("do_action");

			CameraChange cameraChange = Game.Trigger("CameraChange", new Vector3(0f, 0f, 230f)).AddComponent<CameraChange>();
			cameraChange.cameraMode = CameraMode.Expose;
			cameraChange.changeSpeed = Speed.Fast;

			// Beside the track.
			Transform[] barItems = new Transform[]
			{
				Engine.Prefab("BarItem1", prefab => prefab.AddComponent<MeshRenderer>()).transform,
				Engine.Prefab("BarItem2", prefab => prefab.AddComponent<MeshRenderer>()).transform,
				Engine.Prefab("BarItem3", prefab => prefab.AddComponent<MeshRenderer>()).transform
			};
			RollingBar rollingBar = Marker("RollingBar", new Vector3(-20f, 0f, 170f)).AddComponent<RollingBar>();
			rollingBar.Init(barItems, new Vector3(0f, 0f, 5f), Vector3.zero);
			rollingBar.SetActive(true);
			SlidingBar slidingBar = Marker("SlidingBar", new Vector3(-20f, 0f, 190f)).AddComponent<SlidingBar>();
			slidingBar.Init(barItems, Vector3.zero, Vector3.zero);
			slidingBar.SetActive(true);

			GameObject spinner = Marker("MenuRotation", new Vector3(-20f, 0f, 210f));
			spinner.AddComponent<MeshRenderer>();
			spinner.AddComponent<MenuRotation>();

			GameObject cutCamera = Marker("CutCamera", new Vector3(-20f, 5f, 230f));
			cutCamera.AddComponent<Camera>();
			GameObject handCamera = Game.Child(cutCamera, "HandCamera", Vector3.zero);
			handCamera.AddComponent<Camera>();
			handCamera.AddComponent<ChangeMainCam>();
			handCamera.AddComponent<CameraHandShake>();
			handCamera.AddComponent<BlurEffect>().blurShader = Shader.Find("Blur");

			GameObject ambient = Marker("Ambient", new Vector3(-20f, 0f, 240f));
			AudioSource ambientSource = ambient.AddComponent<AudioSource>();
			ambientSource.clip = Game.Clip("ambient");
			ambientSource.loop = true;
			ambient.AddComponent<AmbientSound>();

			Marker("Skybox", Vector3.zero).AddComponent<skybox>().TargetTransform = GameObject.Find("MainCamera").transform;
		}

		static GameObject Marker(string name, Vector3 position)
		{
			GameObject marker = new GameObject(name);
			marker.transform.position = position;
			return marker;
		}

		static GameObject Solid(string name, Vector3 position, Vector3 size)
		{
			GameObject solid = Marker(name, position);
			solid.AddComponent<MeshRenderer>();
			solid.AddComponent<Collider>().size = size;
			return solid;
		}
	}
}
