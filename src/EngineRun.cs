/*
 * Plays the player's engine and suspension sounds. Without gameplay, Start destroys this object;
 * otherwise it takes the rigidbody of the first WheelColBack found, records wheel heights and
 * starts the engine sounds once gameplay begins. SetWheels must supply two wheel transforms before
 * Start. Each physics step eases engine pitch toward the spin speed. At most once per second it
 * plays a thud and smash particles when the wheels' average vertical movement since the last step
 * exceeds the limit.
 */
using UnityEngine;
using System.Collections;

public class EngineRun : MonoBehaviour, ICustomSound
{
	public ParticleSystem smash;
	public Sound run = new Sound (AudioGroupID.Player);
	public Sound start = new Sound (AudioGroupID.Player);
	public Sound suspension = new Sound (AudioGroupID.Player);
	Rigidbody rigid;
	Transform[] wheels = new Transform[2];
	float[] wPos = new float[2];
	float suspensionTime = 1f;
	float wheelLimit;
	float pitch = 0.7f;
	Transform thisTran;
	Transform smashTran;

	void Start ()
	{		
		if (GameManager.Gameplay != null) {
			rigid = ((WheelColBack) FindObjectOfType (typeof (WheelColBack))).rigidbody;
			StartCoroutine (EngineRunning ());
			wPos [0] = wheels [0].localPosition.y;
			wPos [1] = wheels [1].localPosition.y;
			GameManager.AudioManager.RegisterCustomSound (this);

		smash = Instantiate (smash) as ParticleSystem;
		smashTran = smash.transform;
		thisTran = transform;
		} else {
			Destroy (gameObject);
		}
	}

	IEnumerator EngineRunning ()
	{
		while (!GameManager.Gameplay.GameplayStarted)
			yield return null;

		start.Play ();
		run.Play (true);

		yield return null;
	}
	
	void FixedUpdate ()
	{
		UpdateSound ();
	}
	
	void UpdateSound () 
	{		
		if (GameManager.Gameplay != null && GameManager.Gameplay.GameplayStarted) {
			if (rigid != null) {
				float newPitch = 0.4f + (rigid.angularVelocity.magnitude / 80f);
				// Pitch moves at most 0.05 per step toward 0.4 + angular speed / 80; for example,
				// angular speed 40 targets 0.9, reached from 0.7 in four steps.
				pitch += Mathf.Clamp (newPitch - pitch, -0.05f, 0.05f);
				run.Pitch = pitch;
			}

			if (suspensionTime < GameManager.GameTime) {
				float suspensionVelocity = (Mathf.Abs (wheels [0].localPosition.y - wPos [0]) 
						+ Mathf.Abs (wheels [1].localPosition.y - wPos [1])) / 2;

				if (suspensionVelocity > wheelLimit) {
					suspension.Play ();
					smashTran.position = thisTran.position;
					smashTran.rotation = thisTran.rotation;
					smash.Play ();
					suspensionTime = GameManager.GameTime + 1f;
				}
			}

			wPos [0] = wheels [0].localPosition.y;
			wPos [1] = wheels [1].localPosition.y;
		} else {
			if (rigid != null) {
				run.Pitch = 0.4f;
			}
		}
	}

	public void UpdateUseSounds (bool use)
	{
		if (run.IsPlaying != use && use) {
			run.Play (true);
			UpdateSound ();
		}
	}
	
	public void SetWheels (Transform[] wheels, float limit) 
	{
		this.wheels = wheels;
		wheelLimit = limit;
	}
}
