/*
 * Instantiates exhaust smoke, an acceleration burst and an optional super burst under this object
 * and its accSpawn point, then scales smoke emission with speed on each physics step. A player
 * reads the parent's rigidbody velocity. A ghost, marked by IsGhost before Start, uses the
 * distance moved per step times a larger rate. Disabling pauses the smoke and acceleration
 * systems.
 */
using UnityEngine;

public class Smoking : MonoBehaviour
{
	Rigidbody rigid;
	Transform tran;
	Vector3 lastPos;
	public ParticleSystem ps;
	public ParticleSystem acc;
	public ParticleSystem super;
	public Transform accSpawn;
	bool isPlayer = true;
	float playerRate = 1f;
	float ghostRate = 40f;

	void Awake () 
	{
		ps = Instantiate (ps, transform.position, transform.rotation) as ParticleSystem;
		ps.transform.parent = transform;
		acc = Instantiate (acc, accSpawn.position, accSpawn.rotation) as ParticleSystem;
		acc.transform.parent = accSpawn;
		if (super != null) {
			super = Instantiate (super, accSpawn.position + new Vector3 (0, 3, 0), accSpawn.rotation) as ParticleSystem;
			super.transform.parent = accSpawn;
		}

		if (GameManager.GUIManager.ProfileManager.IsIPhone) {
			playerRate /= 2f;
			ghostRate /= 2f;
			acc.emissionRate /= 2f;
		}
	}

	void Start () 
	{
		if (isPlayer) {
			rigid = transform.parent.rigidbody;
		} else {
			tran = transform.parent.transform;
			lastPos = tran.position;
		}
	}
    void FixedUpdate () 
	{
		if (rigid == null && tran == null)
			return;

		if (isPlayer) {
			// For example, speed 20 gives 10 + 20 * 1 = 30 particles per second; iPhone profiles
			// halve the factor.
			ps.emissionRate = 10f + rigid.velocity.magnitude * playerRate;
		} else {
			ps.emissionRate = 10f + Vector3.Distance (lastPos, tran.position) * ghostRate;
			lastPos = tran.position;
		}

	}

	void OnDisable ()
	{
		if (ps != null)
			ps.playbackSpeed = 0f;
		if (acc != null)
			acc.playbackSpeed = 0f;
	}
    
	void OnEnable ()
	{
		if (ps != null)
			ps.playbackSpeed = 1f;
		if (acc != null)
			acc.playbackSpeed = 1f;
    }

	public void StartEmit ()
	{
		acc.Play ();
	}

	public void StopEmit ()
	{
		acc.Stop ();
	}
	
	public void IsGhost ()
	{
		isPlayer = false;
	}

	public void EmitSuperParticle ()
	{
		// super is optional, as in Awake.
		if (super != null)
			super.Emit (6);
	}
}
