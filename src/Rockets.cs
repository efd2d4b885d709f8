using UnityEngine;
using System.Collections;

/// <summary>
/// Rocket power-up: hidden until Open, with birth, idle and death animations and particles that
/// follow them.
/// </summary>
public class Rockets : MonoBehaviour
{	
	bool anim;
	ParticleSystem[] ps;
	Renderer[] rend;
	public Sound sound = new Sound (AudioGroupID.Powerup);
	bool isPlayer = true;

	void Start () 
	{
		ps = gameObject.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem p in ps) {
			p.Stop ();
			// Halves particle emission on iPhone.
			if (GameManager.GUIManager.ProfileManager.IsIPhone)
				p.emissionRate /= 2;
		}
		rend = GetComponentsInChildren<Renderer> ();
		foreach (Renderer p in rend) {
			p.enabled = false;
		}
	}
	
	public void Open ()
	{
		StartCoroutine (OpenCR ());
		if (isPlayer)
			sound.Play ();
	}

	IEnumerator OpenCR () 
	{
		// A second Open while the rockets are already showing does nothing.
		if (!anim) {
			foreach (Renderer r in rend)
				r.enabled = true;
			anim = true;
			animation.Play ("birth");
			animation.PlayQueued ("idle");
			// The particles start only when the birth animation ends, or at once if gameplay
			// stops.
			while (animation.IsPlaying ("birth")) {
				if (!GameManager.Gameplay.GameplayStarted)
					break;
				yield return null;
			}
			foreach (ParticleSystem p in ps) {
				p.Play ();
			}
		}
		yield return null;
	}
	
	public void Close ()
	{
		StartCoroutine (CloseCR ());
	}

	IEnumerator CloseCR () 
	{
		sound.Stop ();
		if (anim) {		
			animation.Play ("death");
			
			foreach (ParticleSystem p in ps) {
				p.Stop ();
			}
			
			anim = false;
			
			while (animation.IsPlaying ("death")) {
				if (!GameManager.Gameplay.GameplayStarted)
					break;
				yield return null;
			}
			// Opened again while the death animation played: the rockets stay and so does the
			// power-up.
			if (anim)
				yield break;

			foreach (Renderer r in rend)
				r.enabled = false;
		}
		// Clears the player's active power-up even when the rockets were not open; a ghost's
		// rockets never set it.
		if (isPlayer)
			GameManager.Gameplay.PowerUpActive = false;
		yield return null;
	}

	/// <summary>
	/// Ghost copies play no sound.
	/// </summary>
	public void IsGhost ()
	{
		isPlayer = false;
	}

	void Reset ()
	{
		// The editor calls Reset before Start has collected the renderers.
		if (rend == null)
			rend = GetComponentsInChildren<Renderer> ();
		foreach (Renderer r in rend)
			r.enabled = false;
	}
}
