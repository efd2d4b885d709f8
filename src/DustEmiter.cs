/*
 * Spawns grass, sand and crystal dust particle systems as children. While a surface flag is on, it
 * emits particles in proportion to how far the parent moved since the last frame. Each Throw call
 * starts a coroutine for its surface that loops until the matching No call clears the flag; Start
 * must run first, since it creates the systems and sets the parent transform. Disabling pauses all
 * three systems and enabling resumes them.
 */
using UnityEngine;
using System.Collections;

public class DustEmiter : MonoBehaviour
{
	Transform tran;
	Vector3 lastPos;
	ParticleSystem grass;
	ParticleSystem sand;
	ParticleSystem crystal;
	bool isGrass;
	bool isSand;
	bool isCrystal;
	int emisionRate = 2;
	
	void Start () 
	{
		CarComponents bcc = GameManager.Data.carComponents;
		grass = Instantiate (bcc.grass, transform.position, transform.rotation) as ParticleSystem;
		grass.transform.parent = transform;
		sand = Instantiate (bcc.sand, transform.position, transform.rotation) as ParticleSystem;
		sand.transform.parent = transform;
		crystal = Instantiate (bcc.crystal, transform.position, transform.rotation) as ParticleSystem;
		crystal.transform.parent = transform;
		// Distance is measured on the parent transform, not on this object.
		tran = transform.parent.transform;
		grass.playbackSpeed = 1f;
		sand.playbackSpeed = 1f;
		crystal.playbackSpeed = 1f;

		// iPhone profiles halve the rate, so integer 2 becomes 1.
		if (GameManager.GUIManager.ProfileManager.IsIPhone)
			emisionRate /= 2;
	}

	public void ThrowGrass ()
	{
		isGrass = true;
		StartCoroutine (ThrowGrassCR ());
	}
	
	public void NoGrass () 
	{
		isGrass = false;
	}

	public void ThrowSand ()
	{
		isSand = true;
		StartCoroutine (ThrowSandCR ());
	}
	
	public void NoSand () 
	{
		isSand = false;
	}

	public void ThrowCrystal ()
	{
		isCrystal = true;
		StartCoroutine (ThrowCrystalCR ());
	}
	
	public void NoCrystal () 
	{
		isCrystal = false;
	}
	
	IEnumerator ThrowGrassCR ()
	{
		lastPos = tran.position;
		while (isGrass) {
			// Rounded down after the multiply: 0.7 units at rate 2 gives 1 particle.
			grass.Emit ((int) (Vector3.Distance (lastPos, tran.position) * emisionRate));
			lastPos = tran.position;
			// Waiting for the end of the frame samples the distance once per rendered frame.
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator ThrowSandCR ()
	{
		lastPos = tran.position;
		while (isSand) {
			sand.Emit ((int) (Vector3.Distance (lastPos, tran.position) * emisionRate));
			lastPos = tran.position;
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator ThrowCrystalCR ()
	{
		lastPos = tran.position;
		while (isCrystal) {
			crystal.Emit ((int) (Vector3.Distance (lastPos, tran.position) * emisionRate));
			lastPos = tran.position;
			yield return new WaitForEndOfFrame ();
		}
	}

	void OnDisable ()
	{
		// OnEnable runs before Start on first activation, when the systems do not exist yet, which
		// is what these null checks cover.
		if (grass != null && sand != null && crystal != null) {
			grass.playbackSpeed = 0f;
			sand.playbackSpeed = 0f;
			crystal.playbackSpeed = 0f;
		}
	}

	void OnEnable ()
	{
		if (grass != null && sand != null && crystal != null) {
			grass.playbackSpeed = 1f;
			sand.playbackSpeed = 1f;
			crystal.playbackSpeed = 1f;
		}
	}
}
