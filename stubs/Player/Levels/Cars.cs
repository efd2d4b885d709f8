// Stand-in for the car prefabs under Resources/Cars (bases, parts, materials, the ghost car), the car components of GameData, and the main menu's trucks.
//
// A base (Cars/Bases/Car_0<n>) is the car without parts: tag Player, a renderer, its CapsuleCollider, ZombieOne,
// Control, TricksDetector, and the children EngineSound (EngineRun), Smoking, Trail (TrailRenderer) and Bomb.
// CarSetup adds the parts, ZombieOne.PrepareCar the rigidbodies, joints, ConstantForces and wheel scripts.
// Parts are one renderer each, named as their file; a wheel's renderer gives its collider's size.
// Cars/Ghost/Ghost is a body with a front wheel (z > 0) and a back wheel (z < 0), as CreateDefaultGhost sorts them.
using UnityEngine;

namespace PlayerHost
{
	public static class Cars
	{
		[Resource("Cars/Bases/Car_01")] static Object Base1() { return Base(1); }
		[Resource("Cars/Bases/Car_02")] static Object Base2() { return Base(2); }
		[Resource("Cars/Bases/Car_09")] static Object Base9() { return Base(9); }

		// One file per entry of the car's CarInfo lists (Game.Data.carsInfo).
		[Resource("Cars/Car_01/Front/front0")] static Object Front1_0() { return Part("front0"); }
		[Resource("Cars/Car_01/Front/front1")] static Object Front1_1() { return Part("front1"); }
		[Resource("Cars/Car_01/Middle/middle0")] static Object Middle1_0() { return Part("middle0"); }
		[Resource("Cars/Car_01/Middle/middle1")] static Object Middle1_1() { return Part("middle1"); }
		[Resource("Cars/Car_01/Back/back0")] static Object Back1_0() { return Part("back0"); }
		[Resource("Cars/Car_01/Back/back1")] static Object Back1_1() { return Part("back1"); }
		[Resource("Cars/Car_01/Wheels/wheels0")] static Object Wheels1_0() { return Part("wheels0"); }
		[Resource("Cars/Car_01/Wheels/wheels1")] static Object Wheels1_1() { return Part("wheels1"); }
		[Resource("Cars/Car_01/Wheels/back/wheels0")] static Object BackWheels1_0() { return Part("back_wheels0"); }
		[Resource("Cars/Car_01/Wheels/back/wheels1")] static Object BackWheels1_1() { return Part("back_wheels1"); }
		[Resource("Cars/Car_01/Material/Car_1_0")] static Object Material1_0() { return Paint("Car_1_0"); }
		[Resource("Cars/Car_01/Material/Car_1_1")] static Object Material1_1() { return Paint("Car_1_1"); }
		[Resource("Cars/Car_01/Material/Car_1_2")] static Object Material1_2() { return Paint("Car_1_2"); }

		[Resource("Cars/Car_02/Front/front0")] static Object Front2_0() { return Part("front0"); }
		[Resource("Cars/Car_02/Front/front1")] static Object Front2_1() { return Part("front1"); }
		[Resource("Cars/Car_02/Middle/middle0")] static Object Middle2_0() { return Part("middle0"); }
		[Resource("Cars/Car_02/Middle/middle1")] static Object Middle2_1() { return Part("middle1"); }
		[Resource("Cars/Car_02/Back/back0")] static Object Back2_0() { return Part("back0"); }
		[Resource("Cars/Car_02/Back/back1")] static Object Back2_1() { return Part("back1"); }
		[Resource("Cars/Car_02/Wheels/wheels0")] static Object Wheels2_0() { return Part("wheels0"); }
		[Resource("Cars/Car_02/Wheels/wheels1")] static Object Wheels2_1() { return Part("wheels1"); }
		[Resource("Cars/Car_02/Wheels/back/wheels0")] static Object BackWheels2_0() { return Part("back_wheels0"); }
		[Resource("Cars/Car_02/Wheels/back/wheels1")] static Object BackWheels2_1() { return Part("back_wheels1"); }
		[Resource("Cars/Car_02/Material/Car_2_0")] static Object Material2_0() { return Paint("Car_2_0"); }
		[Resource("Cars/Car_02/Material/Car_2_1")] static Object Material2_1() { return Paint("Car_2_1"); }
		[Resource("Cars/Car_02/Material/Car_2_2")] static Object Material2_2() { return Paint("Car_2_2"); }

		[Resource("Cars/Car_09/Front/front0")] static Object Front9_0() { return Part("front0"); }
		[Resource("Cars/Car_09/Front/front1")] static Object Front9_1() { return Part("front1"); }
		[Resource("Cars/Car_09/Middle/middle0")] static Object Middle9_0() { return Part("middle0"); }
		[Resource("Cars/Car_09/Middle/middle1")] static Object Middle9_1() { return Part("middle1"); }
		[Resource("Cars/Car_09/Back/back0")] static Object Back9_0() { return Part("back0"); }
		[Resource("Cars/Car_09/Back/back1")] static Object Back9_1() { return Part("back1"); }
		[Resource("Cars/Car_09/Wheels/wheels0")] static Object Wheels9_0() { return Part("wheels0"); }
		[Resource("Cars/Car_09/Wheels/wheels1")] static Object Wheels9_1() { return Part("wheels1"); }
		[Resource("Cars/Car_09/Wheels/back/wheels0")] static Object BackWheels9_0() { return Part("back_wheels0"); }
		[Resource("Cars/Car_09/Wheels/back/wheels1")] static Object BackWheels9_1() { return Part("back_wheels1"); }
		[Resource("Cars/Car_09/Material/Car_9_0")] static Object Material9_0() { return Paint("Car_9_0"); }
		[Resource("Cars/Car_09/Material/Car_9_1")] static Object Material9_1() { return Paint("Car_9_1"); }
		[Resource("Cars/Car_09/Material/Car_9_2")] static Object Material9_2() { return Paint("Car_9_2"); }

		[Resource("Cars/Ghost/Ghost")]
		static Object Ghost()
		{
			GameObject ghost = new GameObject("Ghost");
			ghost.AddComponent<MeshRenderer>();
			Body(ghost);
			Game.Child(ghost, "wheel_front", new Vector3(0f, -1f, 1.5f)).AddComponent<MeshRenderer>();
			Game.Child(ghost, "wheel_back", new Vector3(0f, -1f, -1.5f)).AddComponent<MeshRenderer>();
			return ghost;
		}

		static GameObject Base(int carNumber)
		{
			GameObject car = new GameObject("Car_0" + carNumber);
			car.tag = "Player";
			// The first renderer: CarSetup paints it and copies its material to new parts.
			car.AddComponent<MeshRenderer>();
			Body(car);
			ZombieOne zombie = car.AddComponent<ZombieOne>();
			zombie.maxAcceleration = 20;
			zombie.maxVMax = 20;
			zombie.maxTorquePower = 600;
			car.AddComponent<Control>();
			car.AddComponent<TricksDetector>();

			EngineRun engine = Game.Child(car, "EngineSound", Vector3.zero).AddComponent<EngineRun>();
			engine.smash = Game.Particles("Smash");
			engine.run.clip = Game.Clip("engine_run");
			engine.start.clip = Game.Clip("engine_start");
			engine.suspension.clip = Game.Clip("engine_suspension");

			GameObject exhaust = Game.Child(car, "Smoking", new Vector3(0f, 0.5f, -2f));
			Smoking smoking = exhaust.AddComponent<Smoking>();
			smoking.ps = Game.Particles("Smoke");
			smoking.acc = Game.Particles("SmokeAcceleration");
			smoking.super = Game.Particles("SmokeTurbo");
			smoking.accSpawn = exhaust.transform;

			// On only while nitro burns (ZombieOne.TrailSwitch).
			Game.Child(car, "Trail", new Vector3(0f, 0f, -2f)).AddComponent<TrailRenderer>().enabled = false;
			// Where a NoDeath job puts GameData.bombPrefab.
			Game.Child(car, "Bomb", new Vector3(0f, 1.5f, 0f));
			return car;
		}

		/// <summary>
		/// Above the wheels (ZombieOne.fWheelPos/rWheelPos and their colliders), raised or not:
		/// a body and its wheels are joined, so they never touch.
		/// </summary>
		static void Body(GameObject car)
		{
			CapsuleCollider body = car.AddComponent<CapsuleCollider>();
			body.center = new Vector3(0f, 0.6f, 0f);
			body.direction = 2;
			body.radius = 0.5f;
			body.height = 1.8f;
		}

		static GameObject Part(string name)
		{
			GameObject part = new GameObject(name);
			part.AddComponent<MeshRenderer>();
			return part;
		}

		static Material Paint(string name)
		{
			Material material = new Material(Shader.Find("Diffuse"));
			material.name = name;
			return material;
		}

		/// <summary>
		/// GameData.carComponents: the surface and re-birth particles, and the power-up props that
		/// ZombieOne.CreateComponents puts on every car, each hidden until its Open plays its clips.
		/// </summary>
		public static CarComponents Components()
		{
			CarComponents components = new CarComponents();
			components.grass = Game.Particles("GrassDust");
			components.sand = Game.Particles("SandDust");
			components.crystal = Game.Particles("CrystalDust");
			components.reBirth1 = Game.Particles("ReBirth1");
			components.reBirth2 = Game.Particles("ReBirth2");
			components.wings = Engine.Prefab("Wings", prefab =>
			{
				Wings wings = Prop(prefab, "Birth", "idle", "Death").AddComponent<Wings>();
				wings.ps = Game.Particles("WingsParticles");
				wings.sound.clip = Game.Clip("powerup_wings");
			}).GetComponent<Wings>();
			components.spring = Engine.Prefab("Spring", prefab =>
			{
				Prop(prefab, "Birth").AddComponent<Spring>().sound.clip = Game.Clip("powerup_spring");
			}).GetComponent<Spring>();
			components.rockets = RocketsProp("Rockets");
			components.jetPack = RocketsProp("JetPack");
			return components;
		}

		static Rockets RocketsProp(string name)
		{
			return Engine.Prefab(name, prefab =>
			{
				Game.Child(prefab, "Flame", Vector3.zero).AddComponent<ParticleSystem>();
				Prop(prefab, "birth", "idle", "death").AddComponent<Rockets>().sound.clip = Game.Clip("powerup_" + name.ToLowerInvariant());
			}).GetComponent<Rockets>();
		}

		static GameObject Prop(GameObject prop, params string[] clips)
		{
			prop.AddComponent<MeshRenderer>();
			Animation animation = prop.AddComponent<Animation>();
			foreach (string clip in clips)
			{
				animation.AddClip(new AnimationClip(), clip);
			}
			return prop;
		}

		/// <summary>
		/// GameData.bombPrefab: the NoDeath bomb on the car's child Bomb, a trigger that any
		/// trigger of the level without an allowed tag sets off.
		/// </summary>
		public static Bomb BombPrefab()
		{
			return Engine.Prefab("Bomb", prefab =>
			{
				Collider trigger = prefab.AddComponent<Collider>();
				trigger.isTrigger = true;
				trigger.size = new Vector3(0.5f, 0.5f, 0.5f);
				prefab.AddComponent<Bomb>().particles = new ParticleSystem[] { Game.Particles("BombExplosion") };
			}).GetComponent<Bomb>();
		}

		/// <summary>
		/// GameData.blobShadowPrefab: the projector that follows each car CarSetup builds.
		/// </summary>
		public static BlobShadow BlobShadowPrefab()
		{
			return Engine.Prefab("BlobShadow", prefab =>
			{
				prefab.AddComponent<Projector>();
				prefab.AddComponent<BlobShadow>();
			}).GetComponent<BlobShadow>();
		}

		/// <summary>
		/// The main menu's trucks: MenuTrucks on the trigger at the end of their road, which parks
		/// each truck that reaches it back at the spawn point.
		/// </summary>
		public static MenuTrucks AddMenuTrucks()
		{
			Transform spawnPoint = new GameObject("TrucksSpawn").transform;
			spawnPoint.position = new Vector3(0f, 0f, -60f);
			GameObject roadEnd = new GameObject("TrucksRoadEnd");
			roadEnd.transform.position = new Vector3(0f, 0f, 60f);
			Collider trigger = roadEnd.AddComponent<Collider>();
			trigger.isTrigger = true;
			trigger.size = new Vector3(10f, 10f, 2f);
			MenuTrucks trucks = roadEnd.AddComponent<MenuTrucks>();
			trucks.spawnPoint = spawnPoint;
			return trucks;
		}
	}
}
