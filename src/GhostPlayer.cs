using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Replays a Recorder recording (format in Recorder) on a kinematic car: the ghost car, or in
/// autopilot the player's own car; the file in the data folder if there is one, else the one the
/// game ships in Resources/ghosts. Between two jumps of the car (REBIRTH, TELEPORT) its samples are
/// interpolated with their own splines. The events open and close the car's wings, spring, rockets
/// and jet pack, play the re-birth particles, switch the dust of the back wheel, report the finish
/// and, in autopilot, the flips to the gameplay.
/// </summary>
public class GhostPlayer : MonoBehaviour
{
	public GhostType ghostType;

	private struct Sample
	{
		public float time;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 frontOffset;
		public Vector3 backOffset;
		public Vector3 spins;
	}

	private struct RecordedEvent
	{
		public float time;
		public GhostEventType type;
	}

	/// <summary>
	/// The samples from one jump of the car to the next.
	/// </summary>
	private class Stretch
	{
		public float startTime;

		/// <summary>
		/// The car reaches this stretch by a REBIRTH, so the re-birth particles play at its start.
		/// </summary>
		public bool rebirth;

		public Vector3Spline position;
		public QuaternionSpline rotation = new QuaternionSpline();
		public Vector3Spline frontOffset = new Vector3Spline(SplineType.Linear);
		public Vector3Spline backOffset = new Vector3Spline(SplineType.Linear);

		/// <summary>
		/// x front wheel, y back wheel.
		/// </summary>
		public Vector3Spline spins = new Vector3Spline(SplineType.Linear);

		public Stretch(List<Sample> samples, int from, int to, bool rebirth)
		{
			this.startTime = samples[from].time;
			this.rebirth = rebirth;
			// A CatmullRom spline needs two keys.
			this.position = new Vector3Spline(to - from > 1 ? SplineType.CatmullRom : SplineType.Linear, 0.5f);
			for (int i = from; i < to; i++)
			{
				Sample sample = samples[i];
				this.position.AddKey(sample.time, sample.position);
				this.rotation.AddKey(sample.time, sample.rotation);
				this.frontOffset.AddKey(sample.time, sample.frontOffset);
				this.backOffset.AddKey(sample.time, sample.backOffset);
				this.spins.AddKey(sample.time, sample.spins);
			}
			this.position.Init();
			this.rotation.Init();
			this.frontOffset.Init();
			this.backOffset.Init();
			this.spins.Init();
		}
	}

	private int ghostNumber;

	private Transform myTransform;

	/// <summary>
	/// Front and back wheel, with their local position and rotation as the car was built; the
	/// recorded offsets and spins are applied to these.
	/// </summary>
	private Transform[] wheels = new Transform[2];
	private Vector3[] wheelRests = new Vector3[2];
	private Quaternion[] wheelRestRotations = new Quaternion[2];

	private DustEmiter dust;
	private Wings wings;
	private Spring spring;
	private Rockets rockets;
	private Rockets jetPack;
	private ParticleSystem reBirth1;
	private ParticleSystem reBirth2;
	private Smoking smoke;
	private TrailRenderer trail;

	private List<Stretch> stretches = new List<Stretch>();
	private List<RecordedEvent> events = new List<RecordedEvent>();
	private int stretch;
	private int nextEvent;
	private float endTime;

	private bool playing;
	private float startTime;
	private float offset;

	/// <summary>
	/// The player's car number, set in autopilot only; it names the car in the log line of
	/// StartPlaying.
	/// </summary>
	public int GhostNumber
	{
		set
		{
			this.ghostNumber = value;
		}
	}

	private void Awake()
	{
		this.myTransform = base.transform;
	}

	public void SetWheels(Transform front, Transform back)
	{
		this.wheels[0] = front;
		this.wheels[1] = back;
		for (int i = 0; i < 2; i++)
		{
			this.wheelRests[i] = this.wheels[i].localPosition;
			this.wheelRestRotations[i] = this.wheels[i].localRotation;
		}
		// ZombieOne adds the DustEmiter to the back wheel before the GhostPlayer.
		this.dust = back.GetComponent<DustEmiter>();
	}

	/// <summary>
	/// ghostType must be set first: a ghost's props and smoke are switched to their ghost mode
	/// (no sound, smoke by distance moved), the player's car in autopilot keeps its own.
	/// </summary>
	public void Setup(Wings wings, Spring spring, Rockets rockets, Rockets jetPack, ParticleSystem reBirth1, ParticleSystem reBirth2)
	{
		this.wings = wings;
		this.spring = spring;
		this.rockets = rockets;
		this.jetPack = jetPack;
		this.reBirth1 = reBirth1;
		this.reBirth2 = reBirth2;
		// The plain ghost car has neither smoke nor trail.
		this.smoke = base.GetComponentInChildren<Smoking>();
		this.trail = base.GetComponentInChildren<TrailRenderer>();
		if (this.ghostType != GhostType.Autopilot)
		{
			wings.IsGhost();
			spring.IsGhost();
			rockets.IsGhost();
			jetPack.IsGhost();
			// Smoking picks its ghost mode in Start, which has not run yet.
			if (this.smoke != null)
			{
				this.smoke.IsGhost();
			}
		}
	}

	/// <summary>
	/// Loads the recording of ghostType and starts the replay. offset (Job.ghostRaceOffset) is in
	/// seconds: a positive one holds the car at its start that long, a negative one starts that
	/// far into the recording.
	/// </summary>
	public void StartPlaying(float offset)
	{
		this.Load();
		this.offset = offset;
		this.startTime = GameManager.GameTime;
		this.stretch = 0;
		this.nextEvent = 0;
		this.playing = true;
		Debug.Log("Ghost " + this.ghostType + (this.ghostType == GhostType.Autopilot ? " (car " + this.ghostNumber + ")" : string.Empty) + " plays " + Recorder.GetDataFilename(this.ghostType, false));
		this.Play();
	}

	/// <summary>
	/// Stops the replay and closes the props and effects it may have left open, handing the car
	/// back as it is.
	/// </summary>
	public void StopPlaying()
	{
		this.playing = false;
		this.wings.Close();
		this.rockets.Close();
		this.jetPack.Close();
		if (this.smoke != null)
		{
			this.smoke.StopEmit();
		}
		if (this.trail != null)
		{
			this.trail.enabled = false;
		}
	}

	private void Update()
	{
		if (this.playing)
		{
			this.Play();
		}
	}

	private void Play()
	{
		float time = GameManager.GameTime - this.startTime - this.offset;
		bool entered = false;
		while (this.stretch < this.stretches.Count - 1 && time >= this.stretches[this.stretch + 1].startTime)
		{
			this.stretch++;
			entered = true;
		}
		Stretch current = this.stretches[this.stretch];
		this.myTransform.position = current.position.GetValue(time);
		this.myTransform.rotation = current.rotation.GetValue(time);
		Vector3 spins = current.spins.GetValue(time);
		this.wheels[0].localPosition = this.wheelRests[0] + current.frontOffset.GetValue(time);
		this.wheels[0].localRotation = Quaternion.Euler(spins.x, 0f, 0f) * this.wheelRestRotations[0];
		this.wheels[1].localPosition = this.wheelRests[1] + current.backOffset.GetValue(time);
		this.wheels[1].localRotation = Quaternion.Euler(spins.y, 0f, 0f) * this.wheelRestRotations[1];
		if (entered && current.rebirth)
		{
			// Placed as ZombieOne.MoveToPosition places them.
			this.reBirth1.transform.position = this.myTransform.position;
			this.reBirth1.Play();
			this.reBirth2.transform.position = this.myTransform.position;
			this.reBirth2.Play();
		}
		while (this.nextEvent < this.events.Count && this.events[this.nextEvent].time <= time)
		{
			this.PlayEvent(this.events[this.nextEvent].type);
			this.nextEvent++;
		}
		if (this.nextEvent == this.events.Count && time >= this.endTime)
		{
			// The car stays where the recording ended.
			this.playing = false;
		}
	}

	private void PlayEvent(GhostEventType eventType)
	{
		switch (eventType)
		{
		case GhostEventType.ACC:
			if (this.smoke != null)
			{
				this.smoke.StartEmit();
			}
			break;
		case GhostEventType.ACC_STOP:
			if (this.smoke != null)
			{
				this.smoke.StopEmit();
			}
			break;
		case GhostEventType.JETPACK:
			this.jetPack.Open();
			break;
		case GhostEventType.JETPACK_STOP:
			this.jetPack.Close();
			break;
		case GhostEventType.JUMP:
			this.spring.Open();
			break;
		case GhostEventType.FLY:
			this.wings.Open();
			break;
		case GhostEventType.FLY_STOP:
			this.wings.Close();
			break;
		case GhostEventType.ROCKET:
			this.rockets.Open();
			break;
		case GhostEventType.ROCKET_STOP:
			this.rockets.Close();
			break;
		case GhostEventType.NITRO:
			if (this.trail != null)
			{
				this.trail.enabled = true;
			}
			break;
		case GhostEventType.NITRO_STOP:
			if (this.trail != null)
			{
				this.trail.enabled = false;
			}
			break;
		case GhostEventType.GRASS:
			this.dust.ThrowGrass();
			break;
		case GhostEventType.GRASS_STOP:
			this.dust.NoGrass();
			break;
		case GhostEventType.SAND:
			this.dust.ThrowSand();
			break;
		case GhostEventType.SAND_STOP:
			this.dust.NoSand();
			break;
		case GhostEventType.CRYSTAL:
			this.dust.ThrowCrystal();
			break;
		case GhostEventType.CRYSTAL_STOP:
			this.dust.NoCrystal();
			break;
		case GhostEventType.GAMEPLAY_FINISHED:
			GameManager.Gameplay.GhostFinished(this);
			break;
		case GhostEventType.FRONT_FLIP:
			if (this.ghostType == GhostType.Autopilot)
			{
				GameManager.Gameplay.AddAutopilotTrick(TrickType.FrontFlip);
			}
			break;
		case GhostEventType.BACK_FLIP:
			if (this.ghostType == GhostType.Autopilot)
			{
				GameManager.Gameplay.AddAutopilotTrick(TrickType.BackFlip);
			}
			break;
		}
		// REBIRTH and TELEPORT are the starts of stretches (see Play).
	}

	/// <summary>
	/// Reads the events, then the samples, and cuts the samples into stretches after each REBIRTH
	/// and TELEPORT (the sample at the event's time still belongs to the pose before the jump).
	/// </summary>
	private void Load()
	{
		this.events.Clear();
		this.stretches.Clear();
		List<Sample> samples = new List<Sample>();
		string path = Recorder.GetDataFilename(this.ghostType, true);
		byte[] data = File.Exists(path) ? File.ReadAllBytes(path) : ((TextAsset)Resources.Load("ghosts/" + Recorder.GetDataFilename(this.ghostType, false))).bytes;
		using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
		{
			int eventCount = reader.ReadInt32();
			for (int i = 0; i < eventCount; i++)
			{
				RecordedEvent recordedEvent = new RecordedEvent();
				recordedEvent.time = reader.ReadSingle();
				recordedEvent.type = (GhostEventType)reader.ReadInt32();
				this.events.Add(recordedEvent);
			}
			int sampleCount = reader.ReadInt32();
			for (int i = 0; i < sampleCount; i++)
			{
				Sample sample = new Sample();
				sample.time = reader.ReadSingle();
				sample.position = GhostPlayer.ReadVector3(reader);
				sample.rotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
				sample.frontOffset = GhostPlayer.ReadVector3(reader);
				sample.spins.x = reader.ReadSingle();
				sample.backOffset = GhostPlayer.ReadVector3(reader);
				sample.spins.y = reader.ReadSingle();
				samples.Add(sample);
			}
		}
		int from = 0;
		bool rebirth = false;
		int jump = 0;
		for (int i = 0; i < samples.Count; i++)
		{
			bool jumped = false;
			bool nextRebirth = false;
			while (jump < this.events.Count && this.events[jump].time < samples[i].time)
			{
				GhostEventType type = this.events[jump].type;
				if (type == GhostEventType.REBIRTH || type == GhostEventType.TELEPORT)
				{
					jumped = true;
					nextRebirth |= type == GhostEventType.REBIRTH;
				}
				jump++;
			}
			if (jumped)
			{
				this.stretches.Add(new Stretch(samples, from, i, rebirth));
				from = i;
				rebirth = nextRebirth;
			}
		}
		this.stretches.Add(new Stretch(samples, from, samples.Count, rebirth));
		this.endTime = samples[samples.Count - 1].time;
	}

	private static Vector3 ReadVector3(BinaryReader reader)
	{
		return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	}
}
