using UnityEngine;
using System.Collections;

public class Wings : MonoBehaviour 
{
	bool anim = false;
	Renderer[] rend;
	public ParticleSystem ps;
	/// <summary>
	/// Sound only plays for the player; ghosts call IsGhost to mute it.
	/// </summary>
	public Sound sound = new Sound(AudioGroupID.Powerup);
	bool isPlayer = true;

	void Start()
	{
		rend = GetComponentsInChildren<Renderer>();
		foreach (var r in rend)
			r.enabled = false;
		ps = Instantiate(ps, transform.position, transform.rotation) as ParticleSystem;
		ps.transform.parent = transform;
		ps.enableEmission = false;
		ps.Play();
		// Halves particle output on IPhone profiles.
		if (GameManager.GUIManager.ProfileManager.IsIPhone)
			ps.emissionRate /= 2;
	}

	public void Open()
	{
		if (isPlayer)
			sound.Play();
		// Repeated Open calls only replay the sound; the birth animation starts once.
		if (!anim)
		{
			foreach (var r in rend)
				r.enabled = true;
			anim = true;
			animation.Play("Birth");
			animation.PlayQueued("idle");
			ps.enableEmission = true;
		}
	}

	public void Close()
	{
		StartCoroutine(CloseCR());
	}

	IEnumerator CloseCR()
	{
		sound.Stop();
		if (anim)
		{
			ps.enableEmission = false;
			ps.Emit(10);
			animation.Play("Death");
			anim = false;
			while (animation.IsPlaying("Death"))
			{
				// Leaving gameplay stops waiting on the death animation so the renderers are still
				// hidden.
				if (!GameManager.Gameplay.GameplayStarted)
					break;
				yield return null;
			}
			// Opened again while the death animation played: the wings stay and so does the
			// power-up.
			if (anim)
				yield break;
			foreach (var r in rend)
				r.enabled = false;
		}
		// Runs even when the wings were never opened, so the player's power-up is always cleared; a
		// ghost's wings never set it.
		if (isPlayer)
			GameManager.Gameplay.PowerUpActive = false;
		yield return null;
	}

	public void IsGhost()
	{
		isPlayer = false;
	}

	void Reset()
	{
		// The editor calls Reset before Start has collected the renderers.
		if (rend == null)
			rend = GetComponentsInChildren<Renderer>();
		foreach (var r in rend)
			r.enabled = false;
	}
}
