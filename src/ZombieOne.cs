/*
 * Turns a car model into a two-wheeled physics vehicle and drives it. A Prepare method first
 * writes tuning numbers into the shared CarState statics. It then adds a Rigidbody and a downward
 * ConstantForce to the body, and a sprung ConfigurableJoint and Rigidbody to each wheel; later
 * torque calls read the statics back. Boosts (nitro, rockets, acceleration smoke, jetpack, wings,
 * spring jump) add forces for a while and then take them off again, and start and stop events go
 * to the Recorder created in PrepareCar. Collision callbacks count contacts into
 * CarPositionState.BaseGrounded, which sets how strongly the car can be rotated, and autopilot and
 * ghost modes hand movement over to a GhostPlayer component.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZombieOne : MonoBehaviour
{
	public bool takeMax;

	public bool isJoinedToKinematic;

	/// <summary>
	/// Y offset assigned to the Rigidbody's centre of mass after setup; the default places it 1.4
	/// units below the body's origin.
	/// </summary>
	public float centerOfMass = -1.4f;

	private Transform myTransform;

	/// <summary>
	/// Scales nearly every force, spring and damper in this class, and wheels get a tenth of it
	/// (100 with the default).
	/// </summary>
	private int mass = 1000;

	/// <summary>
	/// Acceleration and top speed are built as min + max × factor in SetState, so the max fields
	/// are the extra range reached at factor 1.
	/// </summary>
	public int minAcceleration = 40;

	public int maxAcceleration;

	public int minVMax = 25;

	public int maxVMax;

	private int wheelFriction = 1;

	public Vector2 fWheelPos = new Vector2(1.5f, -1f);

	public Vector2 rWheelPos = new Vector2(-1.5f, -1f);

	/// <summary>
	/// Vertical travel allowed by each wheel joint; half of it is passed to the engine sound and
	/// used as the garage lift.
	/// </summary>
	public float wheelLimit = 1f;

	public float maxRotationSpeed = 2f;

	public int minTorquePower = 1200;

	public int maxTorquePower;

	/// <summary>
	/// Multiplied by mass for the wheel joint drive: 40 × 1000 gives a position spring of 40000,
	/// and the damper gives 2000.
	/// </summary>
	public int spring = 40;

	public int damper = 2;

	public DriveMode driveMode = DriveMode.STOP;

	/// <summary>
	/// Game time of the last new contact or unstick kick; OnCollisionStay waits until more than a
	/// second has passed since it.
	/// </summary>
	private float collisionTime;

	/// <summary>
	/// Number of contacts currently open on the body; BaseGrounded is cleared when it reaches zero.
	/// </summary>
	private int enters;

	/// <summary>
	/// Count of ChangeSpeed coroutines running, so that only the last one to finish restores the
	/// base speed values.
	/// </summary>
	private int turbo;

	private Rigidbody rigid;

	private ConstantForce cf;

	private ParticleSystem reBirth1;

	private ParticleSystem reBirth2;

	private Wings wings;

	private Spring springScript;

	private Rockets rockets;

	private Rockets jetPack;

	private Smoking smoke;

	private Recorder recorder;

	private TrailRenderer trail;

	/// <summary>
	/// Indexed by the CarPart enum through the indexer below; the wheel entries are also copied
	/// into wheels.
	/// </summary>
	private GameObject[] carParts = new GameObject[6];

	/// <summary>
	/// Slot 0 is the front wheel (CarPart.Wheels) and slot 1 the back wheel (CarPart.BackWheels).
	/// </summary>
	private Transform[] wheels = new Transform[2];

	/// <summary>
	/// Jump and flight forces, filled in Start from mass; pow1 is the jump, pow2 the flight lift
	/// and pow3 the constant push while flying.
	/// </summary>
	private Vector3 pow1;

	private Vector3 pow2;

	private Vector3 pow3;

	private bool autopilot;

	/// <summary>
	/// Velocity estimated from position changes while the kinematic body follows autopilot
	/// playback, handed back to the Rigidbody when autopilot ends.
	/// </summary>
	private Vector3 autopilotVelocity;

	/// <summary>
	/// Sets up a driverless menu truck: it has no boost components and no recorder, and its input
	/// and trick scripts are removed so it only rolls forward.
	/// </summary>
	public void PrepareMenuTruck()
	{
		// Randomises top speed, e.g. 25 × 0.8 = 20 after truncation to int.
		this.minVMax = (int)((float)this.minVMax * UnityEngine.Random.Range(0.6f, 1.1f));
		// Zero factors leave the minimums, so acceleration becomes 40 × 1000 = 40000.
		this.SetState(0f, 0f, 0f);
		this.SetupTruck();
		this.SetupWheels();
		// Must follow SetupTruck, which is what adds the Rigidbody.
		base.rigidbody.centerOfMass = new Vector3(0f, this.centerOfMass, 0f);
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<TricksDetector>());
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<Control>());
		this.SetPower(DriveMode.FORWARD);
		// Removes the wheel collision scripts that SetupWheels just added.
		UnityEngine.Object.Destroy(this.wheels[0].gameObject.GetComponent<WheelColFront>());
		UnityEngine.Object.Destroy(this.wheels[1].gameObject.GetComponent<WheelColBack>());
	}

	/// <summary>
	/// SetState must run before SetupTruck, which reads CarState.actualTorquePower; the wheels must
	/// already be assigned through the indexer.
	/// </summary>
	public void PrepareCar(float acc, float velo, float hand)
	{
		PowerUpState.Check();
		this.SetState(acc, velo, hand);
		this.CreateComponents();
		this.SetupTruck();
		this.SetupWheels();
		base.rigidbody.centerOfMass = new Vector3(0f, this.centerOfMass, 0f);
		// STOP zeroes wheel torque and caps wheel spin at 0, so the car stays held until Drive is
		// called.
		this.SetPower(DriveMode.STOP);
		this.recorder = base.gameObject.AddComponent<Recorder>();
	}

	/// <summary>
	/// Turns this car into a replay ghost: it never calls SetupTruck or SetupWheels, removes the
	/// collider, sound and control scripts, and gives the boost visuals to a GhostPlayer.
	/// </summary>
	public void PrepareGhost()
	{
		GameManager.Gameplay.ghost = base.gameObject;
		base.gameObject.name += "_ghost";
		base.transform.tag = "Untagged";
		this.wheels[0].tag = "Untagged";
		this.wheels[1].tag = "Untagged";
		this.wheels[1].gameObject.AddComponent<DustEmiter>();
		UnityEngine.Object.Destroy(base.transform.collider);
		Transform transform = base.transform.Find("EngineSound");
		if (transform != null)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<TricksDetector>());
		UnityEngine.Object.Destroy(base.gameObject.GetComponent<Control>());
		this.CreateComponents();
		GhostPlayer ghostPlayer = base.gameObject.AddComponent<GhostPlayer>();
		ghostPlayer.ghostType = GameManager.Gameplay.GameplayGhostType;
		ghostPlayer.SetWheels(this.wheels[0], this.wheels[1]);
		ghostPlayer.Setup(this.wings, this.springScript, this.rockets, this.jetPack, this.reBirth1, this.reBirth2);
		// From here the GhostPlayer moves the object; none of this script's methods run
		// afterwards.
		UnityEngine.Object.Destroy(this);
	}

	private void Awake()
	{
		this.myTransform = base.transform;
	}

	private void Start()
	{
		// With mass 1000 this is an upward relative force of 4.5 million for the jump.
		this.pow1 = Vector3.up * 4500f * (float)this.mass;
		this.pow2 = Vector3.up * 2000f * (float)this.mass;
		this.pow3 = (Vector3.forward + Vector3.up) * 50f * (float)this.mass;
		// Starts the unstick timer now, so no kick can happen in the first second.
		this.collisionTime = GameManager.GameTime;
		if (GameManager.Gameplay != null && GameManager.Gameplay.AutopilotMode)
		{
			if (Recorder.DataFileExists(GhostType.Autopilot))
			{
				this.SetAutopilot(true);
			}
			else
			{
				UnityEngine.Debug.Log("Cannot find: " + Recorder.GetDataFilename(GhostType.Autopilot, false));
			}
		}
	}

	/// <summary>
	/// Turning autopilot on replays the recorded autopilot data and makes the body kinematic;
	/// turning it off removes the player and dust, restores dynamics and gives back the sampled
	/// velocity so the car keeps moving.
	/// </summary>
	public void SetAutopilot(bool autopilot)
	{
		this.autopilot = autopilot;
		if (autopilot)
		{
			this.wheels[1].gameObject.AddComponent<DustEmiter>();
			GhostPlayer ghostPlayer = base.gameObject.AddComponent<GhostPlayer>();
			ghostPlayer.ghostType = GhostType.Autopilot;
			ghostPlayer.SetWheels(this.wheels[0], this.wheels[1]);
			ghostPlayer.Setup(this.wings, this.springScript, this.rockets, this.jetPack, this.reBirth1, this.reBirth2);
			ghostPlayer.GhostNumber = PlayerProfile.Current.CurrentCar;
			// Kinematic so physics does not fight the replayed positions.
			base.rigidbody.isKinematic = true;
			base.StartCoroutine(this.AutopilotVelocityCoroutine());
		}
		else
		{
			GhostPlayer component = base.gameObject.GetComponent<GhostPlayer>();
			if (component != null)
			{
				component.StopPlaying();
				UnityEngine.Object.Destroy(component);
			}
			DustEmiter componentInChildren = this.wheels[1].GetComponentInChildren<DustEmiter>();
			if (componentInChildren != null)
			{
				UnityEngine.Object.Destroy(componentInChildren);
			}
			base.rigidbody.isKinematic = false;
			base.rigidbody.velocity = this.autopilotVelocity;
		}
	}

	/// <summary>
	/// Samples the position change each fixed step; moving 0.4 units in a 0.02 s step gives 20
	/// units/s, and the last sample remains once autopilot is off.
	/// </summary>
	private IEnumerator AutopilotVelocityCoroutine()
	{
		Vector3 lastPos = this.myTransform.position;
		while (this.autopilot)
		{
			this.autopilotVelocity = (this.myTransform.position - lastPos) / Time.fixedDeltaTime;
			lastPos = this.myTransform.position;
			yield return new WaitForFixedUpdate();
		}
		yield break;
	}

	/// <summary>
	/// Instantiates boost prefabs from GameManager.Data; the four attachments are parented to the
	/// car, while the rebirth particle systems stay unparented.
	/// </summary>
	private void CreateComponents()
	{
		CarComponents carComponents = GameManager.Data.carComponents;
		// The cast yields null if the prefab is not a Wings, in which case parenting is skipped.
		this.wings = (UnityEngine.Object.Instantiate(carComponents.wings, this.myTransform.position, this.myTransform.rotation) as Wings);
		if (this.wings != null)
		{
			this.wings.transform.parent = this.myTransform;
		}
		this.springScript = (UnityEngine.Object.Instantiate(carComponents.spring, this.myTransform.position, this.myTransform.rotation) as Spring);
		if (this.springScript != null)
		{
			this.springScript.transform.parent = this.myTransform;
		}
		this.rockets = (UnityEngine.Object.Instantiate(carComponents.rockets, this.myTransform.position, this.myTransform.rotation) as Rockets);
		if (this.rockets != null)
		{
			this.rockets.transform.parent = this.myTransform;
		}
		this.jetPack = (UnityEngine.Object.Instantiate(carComponents.jetPack, this.myTransform.position, this.myTransform.rotation) as Rockets);
		if (this.jetPack != null)
		{
			this.jetPack.transform.parent = this.myTransform;
		}
		// The first rebirth effect spawns 6 units below the car.
		this.reBirth1 = (UnityEngine.Object.Instantiate(carComponents.reBirth1, this.myTransform.position - Vector3.up * 6f, Quaternion.identity) as ParticleSystem);
		this.reBirth2 = (UnityEngine.Object.Instantiate(carComponents.reBirth2, this.myTransform.position, Quaternion.identity) as ParticleSystem);
		if (GameManager.GUIManager.ProfileManager.IsIPhone)
		{
			this.reBirth1.emissionRate /= 2f;
			this.reBirth2.emissionRate /= 2f;
		}
	}

	/// <summary>
	/// Factors scale the max fields before truncation: maxAcceleration 20 with acc 0.5 gives (40 +
	/// 10) × 1000 = 50000. Base and actual copies both get set because boosts change the actual
	/// ones and later restore them from the base.
	/// </summary>
	private void SetState(float acc, float velo, float hand)
	{
		CarState.mass = this.mass;
		CarState.vMax = this.minVMax + (int)((float)this.maxVMax * velo);
		CarState.acceleration = (this.minAcceleration + (int)((float)this.maxAcceleration * acc)) * this.mass;
		CarState.wheelFriction = this.wheelFriction;
		CarState.actualAcceleration = (this.minAcceleration + (int)((float)this.maxAcceleration * acc)) * this.mass;
		CarState.actualVMax = this.minVMax + (int)((float)this.maxVMax * velo);
		CarState.actualWheelFriction = this.wheelFriction;
		CarState.torquePower = this.minTorquePower + (int)((float)this.maxTorquePower * hand);
		CarState.actualTorquePower = this.minTorquePower + (int)((float)this.maxTorquePower * hand);
	}

	/// <summary>
	/// Expects child Smoking and TrailRenderer components and a CapsuleCollider on the body.
	/// </summary>
	protected void SetupTruck()
	{
		this.smoke = base.gameObject.GetComponentInChildren<Smoking>();
		this.trail = base.gameObject.GetComponentInChildren<TrailRenderer>();
		this.rigid = (base.gameObject.AddComponent("Rigidbody") as Rigidbody);
		// Integer division: 1200 / 500 = 2, so the body's spin cap is 4.
		this.rigid.SetMaxAngularVelocity((float)(2 + CarState.actualTorquePower / 500));
		this.rigid.drag = 0.2f;
		this.rigid.mass = (float)this.mass;
		// Locks X position and Y/Z rotation, so the car moves in the Y-Z plane and only pitches
		// around X.
		this.rigid.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
		PhysicMaterial physicMaterial = new PhysicMaterial();
		physicMaterial.dynamicFriction = 0.3f;
		physicMaterial.staticFriction = 0.3f;
		physicMaterial.frictionCombine = PhysicMaterialCombine.Multiply;
		CapsuleCollider component = base.gameObject.GetComponent<CapsuleCollider>();
		component.material = physicMaterial;
		this.cf = (base.gameObject.AddComponent("ConstantForce") as ConstantForce);
		// Extra downward pull of 70 per unit of mass, applied on top of normal gravity.
		this.cf.force = -Vector3.up * (float)this.mass * 70f;
	}

	/// <summary>
	/// Translate is in local space here, so each wheel is lifted by half its travel.
	/// </summary>
	public void SetGarageMode()
	{
		foreach (Transform transform in this.wheels)
		{
			transform.Translate(new Vector3(0f, this.wheelLimit / 2f, 0f));
		}
	}

	/// <summary>
	/// Each wheel gets its own Rigidbody joined to the body: X and Z locked, Y limited as
	/// suspension, and free rotation around X so it can spin. Does nothing unless both wheels are
	/// assigned.
	/// </summary>
	protected void SetupWheels()
	{
		if (this.wheels[0] == null || this.wheels[1] == null)
		{
			return;
		}
		// Needs a child named EngineSound with an EngineRun component.
		base.transform.Find("EngineSound").GetComponent<EngineRun>().SetWheels(this.wheels, this.wheelLimit / 2f);
		this.wheels[0].gameObject.AddComponent<WheelColFront>();
		this.wheels[1].gameObject.AddComponent<WheelColBack>();
		foreach (Transform transform in this.wheels)
		{
			transform.tag = "Wheel";
			transform.gameObject.AddComponent<Rigidbody>();
			ConfigurableJoint configurableJoint = base.gameObject.AddComponent("ConfigurableJoint") as ConfigurableJoint;
			configurableJoint.connectedBody = transform.rigidbody;
			configurableJoint.anchor = transform.localPosition;
			configurableJoint.xMotion = ConfigurableJointMotion.Locked;
			configurableJoint.yMotion = ConfigurableJointMotion.Limited;
			configurableJoint.zMotion = ConfigurableJointMotion.Locked;
			configurableJoint.angularXMotion = ConfigurableJointMotion.Free;
			configurableJoint.angularYMotion = ConfigurableJointMotion.Locked;
			configurableJoint.angularZMotion = ConfigurableJointMotion.Locked;
			JointDrive jointDrive = default(JointDrive);
			jointDrive.mode = JointDriveMode.Position;
			jointDrive.positionSpring = (float)(this.spring * this.mass);
			jointDrive.positionDamper = (float)(this.damper * this.mass);
			// The high force cap keeps the drive spring from being clipped.
			jointDrive.maximumForce = 1E+08f;
			configurableJoint.yDrive = jointDrive;
			SoftJointLimit softJointLimit = default(SoftJointLimit);
			softJointLimit.limit = this.wheelLimit;
			// Much stiffer than the drive spring (4 × 10¹⁰ with defaults), so the travel limit
			// acts as a hard stop.
			softJointLimit.spring = (float)(1000000 * this.spring * this.mass);
			softJointLimit.damper = (float)(100000 * this.damper * this.mass);
			configurableJoint.linearLimit = softJointLimit;
			configurableJoint.projectionMode = JointProjectionMode.PositionOnly;
			configurableJoint.projectionDistance = 0f;
			// Starting spin cap; SetPower overwrites it.
			transform.rigidbody.maxAngularVelocity = (float)this.minVMax;
			transform.rigidbody.useGravity = true;
			transform.rigidbody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
			CapsuleCollider capsuleCollider = transform.gameObject.AddComponent("CapsuleCollider") as CapsuleCollider;
			capsuleCollider.radius = transform.renderer.bounds.extents.y + 0.05f;
			capsuleCollider.height = transform.renderer.bounds.size.x;
			// Direction 0 lays the capsule along X, the wheel's axle.
			capsuleCollider.direction = 0;
			PhysicMaterial physicMaterial = new PhysicMaterial();
			physicMaterial.dynamicFriction = (float)this.wheelFriction;
			// Static friction is 100 times the dynamic friction, for grip before slipping.
			physicMaterial.staticFriction = (float)(this.wheelFriction * 100);
			capsuleCollider.material = physicMaterial;
			transform.rigidbody.mass = (float)(this.mass / 10);
			// Empty ConstantForce whose relativeTorque SetPower later sets to drive the wheel.
			transform.gameObject.AddComponent("ConstantForce");
		}
	}

	/// <summary>
	/// This and the other recorder calls need the Recorder that only PrepareCar creates.
	/// </summary>
	public void Teleport()
	{
		this.recorder.RecordEvent(GhostEventType.TELEPORT);
	}

	public void StartRace()
	{
		GameState.startTime = GameManager.GameTime;
	}

	public void StartRecorder(GhostType ghostType)
	{
		this.recorder.StartRecord(ghostType);
	}

	public void StopRecorder(bool addStopEvent)
	{
		if (addStopEvent)
		{
			this.recorder.RecordEvent(GhostEventType.GAMEPLAY_FINISHED);
		}
	}

	public void SaveRecord()
	{
		this.recorder.Save();
	}

	public void RecordEvent(GhostEventType eventType)
	{
		this.recorder.RecordEvent(eventType);
	}

	/// <summary>
	/// Waits 0.1 s, then runs a one-second addon 2 boost with unchanged speed factors: only the
	/// forward constant force and smoke.
	/// </summary>
	public IEnumerator RestartRace()
	{
		yield return new WaitForSeconds(0.1f);
		GameManager.CameraScript.SetMode(CameraMode.Default, Speed.Medium);
		this.Nitro(1f, 1f, 1f, 2);
		yield break;
	}

	/// <summary>
	/// v and acc multiply the base top speed and acceleration for time seconds; addon 0 is nitro, 1
	/// rockets, 2 acceleration smoke, and any other value only changes speed.
	/// </summary>
	public void Nitro(float v, float acc, float time, int addon)
	{
		base.StartCoroutine(this.ChangeSpeed(v, acc, time, addon));
	}

	public void JetPack()
	{
		base.StartCoroutine(this.JetPackCR(2.25f));
	}

	/// <summary>
	/// Halves the body's spin cap and adds 100 × mass upward to the constant force until time runs
	/// out or gameplay stops, then applies the exact inverse so other boosts stacked on the same
	/// force stay balanced.
	/// </summary>
	private IEnumerator JetPackCR(float time)
	{
		float stopTime = GameManager.GameTime + time;
		this.recorder.RecordEvent(GhostEventType.JETPACK);
		this.rigid.AddRelativeForce(Vector3.up * 1000f * (float)this.mass);
		this.rigid.SetMaxAngularVelocity(this.rigid.maxAngularVelocity / 2f);
		this.cf.relativeForce += Vector3.up * 100f * (float)this.mass;
		this.jetPack.Open();
		while (GameManager.GameTime < stopTime)
		{
			if (!GameManager.Gameplay.GameplayStarted)
			{
				break;
			}
			yield return null;
		}
		this.rigid.SetMaxAngularVelocity(this.rigid.maxAngularVelocity * 2f);
		this.cf.relativeForce -= Vector3.up * 100f * (float)this.mass;
		this.jetPack.Close();
		this.recorder.RecordEvent(GhostEventType.JETPACK_STOP);
		yield break;
	}

	/// <summary>
	/// 1.4 × base speed and acceleration for 2 s with the nitro trail.
	/// </summary>
	public void Kick()
	{
		this.Nitro(1.4f, 1.4f, 2f, 0);
	}

	/// <summary>
	/// Single-frame relative force of pow1 plus the spring visual; no duration.
	/// </summary>
	public void Jump()
	{
		this.recorder.RecordEvent(GhostEventType.JUMP);
		this.rigid.AddRelativeForce(this.pow1);
		this.springScript.Open();
	}

	public void Fly()
	{
		base.StartCoroutine(this.FlyCR());
	}

	/// <summary>
	/// Assigns pow3 to the relative force and later zero, rather than adding and subtracting as the
	/// other boosts do.
	/// </summary>
	private IEnumerator FlyCR()
	{
		float stopTime = GameManager.GameTime + 1f;
		this.recorder.RecordEvent(GhostEventType.FLY);
		this.wings.Open();
		this.rigid.AddRelativeForce(this.pow2);
		this.rigid.constantForce.relativeForce = this.pow3;
		while (GameManager.GameTime < stopTime)
		{
			if (!GameManager.Gameplay.GameplayStarted)
			{
				break;
			}
			yield return null;
		}
		this.rigid.constantForce.relativeForce = Vector3.zero;
		this.wings.Close();
		this.recorder.RecordEvent(GhostEventType.FLY_STOP);
		yield break;
	}

	/// <summary>
	/// Kick example: acceleration 40000 × 1.4 = 56000 and top speed 25 × 1.4 = 35. New actual
	/// values reach the wheels only on the next SetPower.
	/// </summary>
	private IEnumerator ChangeSpeed(float v, float acc, float time, int addon)
	{
		float stopTime = GameManager.GameTime + time;
		this.turbo++;
		CarState.actualAcceleration = (int)((float)CarState.acceleration * acc);
		CarState.actualVMax = (int)((float)CarState.vMax * v);
		switch (addon)
		{
		case 0:
			this.recorder.RecordEvent(GhostEventType.NITRO);
			this.TrailSwitch(true);
			this.rigid.AddRelativeForce(Vector3.forward * 1000f * (float)this.mass);
			break;
		case 1:
			this.recorder.RecordEvent(GhostEventType.ROCKET);
			this.rigid.AddRelativeForce(Vector3.forward * 1500f * (float)this.mass);
			this.rigid.SetMaxAngularVelocity(this.rigid.maxAngularVelocity / 4f);
			this.cf.relativeForce += Vector3.forward * 50f * (float)this.mass + Vector3.up * 20f * (float)this.mass;
			this.rockets.Open();
			break;
		case 2:
			this.recorder.RecordEvent(GhostEventType.ACC);
			this.cf.relativeForce += Vector3.forward * 80f * (float)this.mass;
			this.smoke.StartEmit();
			break;
		}
		while (GameManager.GameTime < stopTime)
		{
			if (!GameManager.Gameplay.GameplayStarted)
			{
				break;
			}
			yield return null;
		}
		// If another boost is still running, its raised values stay in place, and the base values
		// are restored only when the last one ends.
		if (this.turbo == 1)
		{
			CarState.actualVMax = CarState.vMax;
			CarState.actualAcceleration = CarState.acceleration;
		}
		switch (addon)
		{
		case 0:
			this.TrailSwitch(false);
			this.recorder.RecordEvent(GhostEventType.NITRO_STOP);
			break;
		case 1:
			this.rigid.SetMaxAngularVelocity(this.rigid.maxAngularVelocity * 4f);
			this.cf.relativeForce -= Vector3.forward * 50f * (float)this.mass + Vector3.up * 20f * (float)this.mass;
			this.rockets.Close();
			this.recorder.RecordEvent(GhostEventType.ROCKET_STOP);
			break;
		case 2:
			this.cf.relativeForce -= Vector3.forward * 80f * (float)this.mass;
			this.smoke.StopEmit();
			this.recorder.RecordEvent(GhostEventType.ACC_STOP);
			break;
		}
		this.turbo--;
		yield break;
	}

	/// <summary>
	/// Does nothing unless both wheels are assigned. FAST gives 1.2× torque and 1.1× top speed but
	/// records the mode as FORWARD.
	/// </summary>
	public void SetPower(DriveMode mode)
	{
		if (this.wheels[0] == null || this.wheels[1] == null)
		{
			return;
		}
		switch (mode)
		{
		case DriveMode.STOP:
			this.wheels[0].constantForce.relativeTorque = Vector3.zero;
			this.wheels[1].constantForce.relativeTorque = Vector3.zero;
			// A spin cap of zero stops the wheels from turning at all.
			this.wheels[0].rigidbody.maxAngularVelocity = 0f;
			this.wheels[1].rigidbody.maxAngularVelocity = 0f;
			this.driveMode = DriveMode.STOP;
			break;
		case DriveMode.FORWARD:
			this.wheels[0].constantForce.relativeTorque = Vector3.right * (float)CarState.actualAcceleration;
			this.wheels[1].constantForce.relativeTorque = Vector3.right * (float)CarState.actualAcceleration;
			this.wheels[0].rigidbody.maxAngularVelocity = (float)CarState.actualVMax;
			this.wheels[1].rigidbody.maxAngularVelocity = (float)CarState.actualVMax;
			this.driveMode = DriveMode.FORWARD;
			break;
		case DriveMode.FAST:
			this.wheels[0].constantForce.relativeTorque = Vector3.right * (float)CarState.actualAcceleration * 1.2f;
			this.wheels[1].constantForce.relativeTorque = Vector3.right * (float)CarState.actualAcceleration * 1.2f;
			this.wheels[0].rigidbody.maxAngularVelocity = (float)CarState.actualVMax * 1.1f;
			this.wheels[1].rigidbody.maxAngularVelocity = (float)CarState.actualVMax * 1.1f;
			this.driveMode = DriveMode.FORWARD;
			break;
		case DriveMode.BACK:
			// A wheel still spinning forward faster than 1 rad/s gets 1.5× reverse torque as a
			// brake; otherwise 0.5× to reverse. With 40000 acceleration that is 60000 against
			// 20000, capped at half top speed.
			if (this.wheels[0].rigidbody.angularVelocity.x > 1f)
			{
				this.wheels[0].constantForce.relativeTorque = -Vector3.right * (float)CarState.actualAcceleration * 1.5f;
			}
			else
			{
				this.wheels[0].constantForce.relativeTorque = -Vector3.right * (float)CarState.actualAcceleration * 0.5f;
			}
			if (this.wheels[1].rigidbody.angularVelocity.x > 1f)
			{
				this.wheels[1].constantForce.relativeTorque = -Vector3.right * (float)CarState.actualAcceleration * 1.5f;
			}
			else
			{
				this.wheels[1].constantForce.relativeTorque = -Vector3.right * (float)CarState.actualAcceleration * 0.5f;
			}
			this.wheels[0].rigidbody.maxAngularVelocity = (float)CarState.actualVMax * 0.5f;
			this.wheels[1].rigidbody.maxAngularVelocity = (float)CarState.actualVMax * 0.5f;
			this.driveMode = DriveMode.BACK;
			break;
		}
	}

	public void Drive(DriveMode dm)
	{
		this.SetPower(dm);
	}

	/// <summary>
	/// Uses minTorquePower rather than CarState; in Acceleration mode mass is ignored. Grounded
	/// with direction 1 and a 0.02 s frame: 1200 × 0.02 × 1.6 = 38.4.
	/// </summary>
	public void TorqueTheCar(float direction)
	{
		if (CarPositionState.BaseGrounded)
		{
			this.rigid.AddTorque(Vector3.right * (float)this.minTorquePower * direction * Time.deltaTime * 1.6f, ForceMode.Acceleration);
		}
		else
		{
			this.rigid.AddTorque(Vector3.right * (float)this.minTorquePower * direction * Time.deltaTime, ForceMode.Acceleration);
		}
	}

	public void TorqueCar(TorqueMode tm)
	{
		switch (tm)
		{
		case TorqueMode.LEFT:
			// Rotating left is weaker than rotating right (0.8 against 1).
			this.TorqueTheCar(-0.8f);
			break;
		case TorqueMode.RIGHT:
			this.TorqueTheCar(1f);
			break;
		}
	}

	/// <summary>
	/// A new contact marks the body grounded and restarts the one-second unstick wait.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{
		this.enters++;
		CarPositionState.BaseGrounded = true;
		this.collisionTime = GameManager.GameTime;
	}

	/// <summary>
	/// When the body touches something but the wheels are in the air, at most once per second it
	/// gets an upward kick plus torque in its current spin direction, to free a car stuck on its
	/// roof or side.
	/// </summary>
	private void OnCollisionStay(Collision col)
	{
		if (CarPositionState.BaseGrounded && CarPositionState.WheelsInAir && this.collisionTime < GameManager.GameTime - 1f)
		{
			this.collisionTime = GameManager.GameTime;
			this.rigid.AddForce(Vector3.up * (float)CarState.mass * 2500f);
			if (this.rigid.angularVelocity.x > 0f)
			{
				this.rigid.AddTorque(Vector3.right * (float)CarState.mass * 2000f);
			}
			else
			{
				this.rigid.AddTorque(-Vector3.right * (float)CarState.mass * 2000f);
			}
		}
	}

	/// <summary>
	/// Lets other code close several contacts at once; grounded is cleared only when the count
	/// lands exactly on zero.
	/// </summary>
	public void CollisionExit(int count)
	{
		this.enters -= count;
		if (this.enters == 0)
		{
			CarPositionState.BaseGrounded = false;
		}
	}

	private void OnCollisionExit(Collision col)
	{
		this.enters--;
		if (this.enters == 0)
		{
			CarPositionState.BaseGrounded = false;
		}
	}

	private void TrailSwitch(bool on)
	{
		this.trail.enabled = on;
	}

	public void Destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Deactivating hides all child renderers, zeroes the actual speed values and freezes the body
	/// as kinematic. Reactivating broadcasts Reset to the object and its children, clears the boost
	/// count and restores base speeds, which reach the wheels on the next SetPower.
	/// </summary>
	public void Activate(bool activate)
	{
		Renderer[] componentsInChildren = base.gameObject.GetComponentsInChildren<Renderer>();
		Renderer[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Renderer renderer = array[i];
			renderer.enabled = activate;
		}
		if (!activate)
		{
			CarState.actualVMax = CarState.vMax;
			CarState.actualAcceleration = CarState.acceleration;
			CarState.actualVMax = 0;
			CarState.actualAcceleration = 0;
		}
		else
		{
			this.isJoinedToKinematic = false;
			base.gameObject.BroadcastMessage("Reset", SendMessageOptions.DontRequireReceiver);
			this.TrailSwitch(false);
			this.turbo = 0;
			CarState.actualVMax = CarState.vMax;
			CarState.actualAcceleration = CarState.acceleration;
		}
		this.rigid.isKinematic = !activate;
	}

	/// <summary>
	/// Records a rebirth, places the car upright at the given spot and plays both rebirth effects
	/// there; the contact count restarts from zero.
	/// </summary>
	public void MoveToPosition(Vector3 position)
	{
		this.recorder.RecordEvent(GhostEventType.REBIRTH);
		this.myTransform.position = position;
		this.myTransform.rotation = Quaternion.identity;
		this.reBirth1.transform.position = base.transform.position;
		this.reBirth1.Play();
		this.reBirth2.transform.position = base.transform.position;
		this.reBirth2.Play();
		this.enters = 0;
	}

	public Vector3 Position
	{
		get
		{
			return this.myTransform.position;
		}
	}

	/// <summary>
	/// A null value is stored in carParts but leaves the matching wheels entry as it was.
	/// </summary>
	public GameObject this[CarPart carPart]
	{
		get
		{
			return this.carParts[(int)carPart];
		}
		set
		{
			this.carParts[(int)carPart] = value;
			if (value != null)
			{
				if (carPart == CarPart.Wheels)
				{
					this.wheels[0] = value.transform;
				}
				else if (carPart == CarPart.BackWheels)
				{
					this.wheels[1] = value.transform;
				}
			}
		}
	}

	/// <summary>
	/// Applies the drive mode, then asks the child Smoking component found in SetupTruck for its
	/// super particle.
	/// </summary>
	public void Turbo(DriveMode dm)
	{
		this.Drive(dm);
		this.smoke.EmitSuperParticle();
	}
}
