/*
 * Tracks the back wheel's ground contact by counting open collisions, which drives
 * CarPositionState.BackWheelGrounded. While the wheel touches surfaces tagged grass, sand or
 * crystal, it throws particles from its own child systems and records start and stop ghost events
 * through the parent's Recorder. OnCollisionStay clears the surface's no-flag and starts at most
 * one waiting coroutine per surface, which records the stop after OnCollisionExit sets the flag
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WheelColBack : MonoBehaviour 
{
	bool noSand = true;
	bool sandWaiter = true;
	bool noGrass = true;
	bool grassWaiter = true;
	bool noCrystal = true;
	bool crystalWaiter = true;
	/// <summary>
	/// Count of open contacts; grounded is cleared only when it returns to exactly zero, so
	/// overlapping surfaces keep the wheel grounded.
	/// </summary>
	int enters = 0;
	Rigidbody rigid;
	ParticleSystem grass, sand, crystal;
	const float emitInterval = 0.05f;

	static Dictionary<string, int> da, db, dc;

	Recorder rec;
	float recFreq = 0;

	void Start()
	{
		recFreq = Recorder.recFrequency;
		CarComponents cc = GameManager.Data.carComponents;
		grass = Instantiate(cc.grass, transform.position, transform.rotation) as ParticleSystem;
		grass.transform.parent = transform;
		sand = Instantiate(cc.sand, transform.position, transform.rotation) as ParticleSystem;
		sand.transform.parent = transform;
		crystal = Instantiate(cc.crystal, transform.position, transform.rotation) as ParticleSystem;
		crystal.transform.parent = transform;

		rigid = transform.parent.rigidbody;
		grass.playbackSpeed = 1f;
		sand.playbackSpeed = 1f;
		crystal.playbackSpeed = 1f;

		rec = transform.parent.GetComponent<Recorder>();
	}

	void OnCollisionEnter(Collision col)
	{
		switch (col.transform.tag)
		{
			case "pGrass": 
				ThrowGrass();
				break;
			case "pSand": 
				ThrowSand();
				break;
			case "pCrystal": 
				ThrowCrystal();
				break;
		}
		enters++;
		CarPositionState.BackWheelGrounded = true;
	}

	void OnCollisionStay(Collision col)
	{
		switch (col.transform.tag)
		{
			case "pGrass": 
				noGrass = false;
				if (grassWaiter)
				{
					grassWaiter = false;
					StartCoroutine(WaitForGrass());
				}
				ThrowGrass();
				break;
			case "pSand": 
				noSand = false;
				if (sandWaiter)
				{
					sandWaiter = false;
					StartCoroutine(WaitForSand());
				}
				ThrowSand();
				break;
			case "pCrystal": 
				noCrystal = false;
				if (crystalWaiter)
				{
					crystalWaiter = false;
					StartCoroutine(WaitForCrystal());
				}
				ThrowCrystal();
				break;
		}
	}

	/// <summary>
	/// Lets other code drop several contacts at once; reaching zero clears grounded just as
	/// OnCollisionExit does.
	/// </summary>
	public void CollisionExit(int count)
	{
		enters -= count;
		if (enters == 0)
			CarPositionState.BackWheelGrounded = false;
	}

	void OnCollisionExit(Collision col)
	{
		enters--;
		if (enters == 0)
			CarPositionState.BackWheelGrounded = false;
		switch (col.transform.tag)
		{
			case "pGrass": 
				noGrass = true;
				break;
			case "pSand": 
				noSand = true;
				break;
			case "pCrystal": 
				noCrystal = true;
				break;
		}
	}

	void ThrowGrass()
	{
		// lastEmit is shared by all three surfaces, so bursts of any kind come at most every 0.05
		// s. The count is speed over 30, truncated: 75 units per second throws two particles, and
		// below 30 throws none.
		if (Time.time - lastEmit < emitInterval)
			return;
		lastEmit = Time.time;
		grass.Emit((int)(rigid.velocity.magnitude / 30f));
	}

	void ThrowSand()
	{
		if (Time.time - lastEmit < emitInterval)
			return;
		lastEmit = Time.time;
		sand.Emit((int)(rigid.velocity.magnitude / 30f));
	}

	void ThrowCrystal()
	{
		if (Time.time - lastEmit < emitInterval)
			return;
		lastEmit = Time.time;
		crystal.Emit((int)(rigid.velocity.magnitude / 30f));
	}

	float lastEmit = 0f;

	/// <summary>
	/// Records the start once, then polls every half recording period. After contact ends it waits
	/// one more half period and checks again, so a gap shorter than that records no stop. Setting
	/// grassWaiter last lets OnCollisionStay start a new one.
	/// </summary>
	IEnumerator WaitForGrass()
	{
		rec.RecordEvent(GhostEventType.GRASS);
		while (!noGrass)
		{
			while (!noGrass)
				yield return new WaitForSeconds(recFreq / 2);
			yield return new WaitForSeconds(recFreq / 2);
		}
		rec.RecordEvent(GhostEventType.GRASS_STOP);
		grassWaiter = true;
	}

	IEnumerator WaitForSand()
	{
		rec.RecordEvent(GhostEventType.SAND);
		while (!noSand)
		{
			while (!noSand)
				yield return new WaitForSeconds(recFreq / 2);
			yield return new WaitForSeconds(recFreq / 2);
		}
		rec.RecordEvent(GhostEventType.SAND_STOP);
		sandWaiter = true;
	}

	IEnumerator WaitForCrystal()
	{
		rec.RecordEvent(GhostEventType.CRYSTAL);
		while (!noCrystal)
		{
			while (!noCrystal)
				yield return new WaitForSeconds(recFreq / 2);
			yield return new WaitForSeconds(recFreq / 2);
		}
		rec.RecordEvent(GhostEventType.CRYSTAL_STOP);
		crystalWaiter = true;
	}

	/// <summary>
	/// Freezes the particles while disabled; the null checks here and in OnEnable cover enabling
	/// before Start has created the systems.
	/// </summary>
	void OnDisable()
	{
		if (grass != null && sand != null && crystal != null)
		{
			grass.playbackSpeed = 0f;
			sand.playbackSpeed = 0f;
			crystal.playbackSpeed = 0f;
		}
	}

	void OnEnable()
	{
		if (grass != null && sand != null && crystal != null)
		{
			grass.playbackSpeed = 1f;
			sand.playbackSpeed = 1f;
			crystal.playbackSpeed = 1f;
		}
	}
}
