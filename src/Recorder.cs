using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Records the player's run for GhostPlayer: from StartRecord it samples the car and its wheels
/// every recFrequency seconds and keeps each GhostEventType with its time; Save writes them to one
/// file per level and ghost type in Application.persistentDataPath. The game ships recordings of
/// the same names in Resources/ghosts (.bytes TextAssets, made with GameplayManager.ghostRecordType):
/// each level's Autopilot run and the Race ghost of each level with a Race job; a file in the data
/// folder is played before them.
/// File (BinaryWriter, little-endian): int event count, then per event float time and int
/// GhostEventType; int sample count, then per sample float time, position x y z, rotation x y z w,
/// and for the front and then the back wheel its offset x y z from its rest local position and its
/// spin in degrees about the car's x axis. Times are seconds of game time since StartRecord.
/// </summary>
public class Recorder : MonoBehaviour
{
	/// <summary>
	/// Seconds between two samples.
	/// </summary>
	public static float recFrequency = 0.1f;

	private struct Sample
	{
		public float time;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 frontOffset;
		public float frontSpin;
		public Vector3 backOffset;
		public float backSpin;
	}

	private struct RecordedEvent
	{
		public float time;
		public GhostEventType type;
	}

	private Transform myTransform;

	/// <summary>
	/// Front and back wheel, with their local positions as the car was built.
	/// </summary>
	private Transform[] wheels = new Transform[2];
	private Vector3[] wheelRests = new Vector3[2];

	/// <summary>
	/// Spin is summed frame by frame, so a wheel turning more than half a turn between two samples
	/// is still recorded the right way round.
	/// </summary>
	private Quaternion[] lastWheelRotations = new Quaternion[2];
	private float[] wheelSpins = new float[2];

	private GhostType ghostType;
	private bool recording;
	private float startTime;
	private float nextSampleTime;

	/// <summary>
	/// REBIRTH and TELEPORT are recorded just before the car is moved, so the first frame after
	/// them is sampled at once and the replay can start a new stretch there.
	/// </summary>
	private bool jumped;

	private List<Sample> samples = new List<Sample>();
	private List<RecordedEvent> events = new List<RecordedEvent>();

	private void Awake()
	{
		// Added by ZombieOne.PrepareCar, right after the wheels were put in place.
		this.myTransform = base.transform;
		ZombieOne car = base.GetComponent<ZombieOne>();
		this.wheels[0] = car[CarPart.Wheels].transform;
		this.wheels[1] = car[CarPart.BackWheels].transform;
		for (int i = 0; i < 2; i++)
		{
			this.wheelRests[i] = this.wheels[i].localPosition;
		}
	}

	private void Update()
	{
		if (!this.recording)
		{
			return;
		}
		for (int i = 0; i < 2; i++)
		{
			// Wheels turn about the car's x axis only, so the change since the last frame is a
			// rotation about x.
			Quaternion rotation = this.wheels[i].localRotation;
			Quaternion delta = rotation * Quaternion.Inverse(this.lastWheelRotations[i]);
			float angle = 2f * (float)System.Math.Atan2(delta.x, delta.w) * 180f / Mathf.PI;
			this.wheelSpins[i] += Mathf.DeltaAngle(0f, angle);
			this.lastWheelRotations[i] = rotation;
		}
		float time = GameManager.GameTime - this.startTime;
		if (time > this.samples[this.samples.Count - 1].time && (this.jumped || time >= this.nextSampleTime))
		{
			this.AddSample(time);
		}
	}

	public void StartRecord(GhostType ghostType)
	{
		this.ghostType = ghostType;
		this.recording = true;
		this.startTime = GameManager.GameTime;
		this.jumped = false;
		this.samples.Clear();
		this.events.Clear();
		for (int i = 0; i < 2; i++)
		{
			this.lastWheelRotations[i] = this.wheels[i].localRotation;
			this.wheelSpins[i] = 0f;
		}
		this.AddSample(0f);
	}

	public void RecordEvent(GhostEventType eventType)
	{
		if (!this.recording)
		{
			return;
		}
		RecordedEvent recordedEvent = new RecordedEvent();
		recordedEvent.time = GameManager.GameTime - this.startTime;
		recordedEvent.type = eventType;
		this.events.Add(recordedEvent);
		if (eventType == GhostEventType.REBIRTH || eventType == GhostEventType.TELEPORT)
		{
			// The pose before the jump closes the stretch that ends here.
			this.AddSample(recordedEvent.time);
			this.jumped = true;
		}
	}

	/// <summary>
	/// A sample at a time already sampled replaces that sample, so no two samples share a time.
	/// </summary>
	private void AddSample(float time)
	{
		if (this.samples.Count > 0 && this.samples[this.samples.Count - 1].time >= time)
		{
			this.samples.RemoveAt(this.samples.Count - 1);
		}
		Sample sample = new Sample();
		sample.time = time;
		sample.position = this.myTransform.position;
		sample.rotation = this.myTransform.rotation;
		sample.frontOffset = this.wheels[0].localPosition - this.wheelRests[0];
		sample.frontSpin = this.wheelSpins[0];
		sample.backOffset = this.wheels[1].localPosition - this.wheelRests[1];
		sample.backSpin = this.wheelSpins[1];
		this.samples.Add(sample);
		this.nextSampleTime = time + Recorder.recFrequency;
		this.jumped = false;
	}

	/// <summary>
	/// Stops recording and writes the file, replacing the previous one of this level and ghost type.
	/// Does nothing when StartRecord was never called.
	/// </summary>
	public void Save()
	{
		if (this.samples.Count == 0)
		{
			return;
		}
		this.recording = false;
		using (BinaryWriter writer = new BinaryWriter(File.Create(Recorder.GetDataFilename(this.ghostType, true))))
		{
			writer.Write(this.events.Count);
			foreach (RecordedEvent recordedEvent in this.events)
			{
				writer.Write(recordedEvent.time);
				writer.Write((int)recordedEvent.type);
			}
			writer.Write(this.samples.Count);
			foreach (Sample sample in this.samples)
			{
				writer.Write(sample.time);
				Recorder.Write(writer, sample.position);
				writer.Write(sample.rotation.x);
				writer.Write(sample.rotation.y);
				writer.Write(sample.rotation.z);
				writer.Write(sample.rotation.w);
				Recorder.Write(writer, sample.frontOffset);
				writer.Write(sample.frontSpin);
				Recorder.Write(writer, sample.backOffset);
				writer.Write(sample.backSpin);
			}
		}
		Debug.Log("Ghost saved: " + Recorder.GetDataFilename(this.ghostType, false) + " (" + this.samples.Count + " samples, " + this.events.Count + " events)");
	}

	private static void Write(BinaryWriter writer, Vector3 v)
	{
		writer.Write(v.x);
		writer.Write(v.y);
		writer.Write(v.z);
	}

	/// <summary>
	/// Whether the loaded level has a recording of this ghost type, in the data folder or shipped.
	/// </summary>
	public static bool DataFileExists(GhostType ghostType)
	{
		return File.Exists(Recorder.GetDataFilename(ghostType, true)) || Resources.Load("ghosts/" + Recorder.GetDataFilename(ghostType, false)) != null;
	}

	/// <summary>
	/// The recording of the loaded level and this ghost type, for example "level_1_Race"; with
	/// fullPath, its file in Application.persistentDataPath ("level_1_Race.ghost"), else the bare
	/// name, which log lines use and under which the game ships it in Resources/ghosts.
	/// </summary>
	public static string GetDataFilename(GhostType ghostType, bool fullPath)
	{
		string filename = Application.loadedLevelName + "_" + ghostType;
		if (fullPath)
		{
			return Path.Combine(Application.persistentDataPath, filename + ".ghost");
		}
		return filename;
	}
}
