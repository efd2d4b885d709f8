/*
 * Shows a spring power-up only while its Birth animation plays. Open enables the hidden renderers
 * and plays the animation, then hides them again and, for the player, clears the active power-up.
 * The wait stops early if gameplay ends. IsGhost silences the sound and leaves the power-up flag
 * alone.
 */
using UnityEngine;
using System.Collections;

public class Spring : MonoBehaviour 
{	
	Renderer[] rend;
	public Sound sound = new Sound (AudioGroupID.Powerup);
	bool isPlayer = true;
	
	void Start () 
	{
		rend = GetComponentsInChildren<Renderer> ();
		foreach (Renderer p in rend) {
			p.enabled = false;
		}
	}

	public void Open ()
	{
		if (isPlayer)
			sound.Play ();
		StartCoroutine (OpenCR ());
	}
	
	IEnumerator OpenCR () 
	{
		foreach (Renderer r in rend)
			r.enabled = true;

		animation.Play ("Birth");
		
		while (animation.IsPlaying ("Birth")) {
			if (!GameManager.Gameplay.GameplayStarted)
				break;
			yield return null;
		}

		foreach (Renderer r in rend)
			r.enabled = false;
		
		// A ghost's spring never set the player's power-up.
		if (isPlayer)
			GameManager.Gameplay.PowerUpActive = false;
	}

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
