/*
 * Plays the configured sound and particles once, on the first trigger entry by any collider.
 * LoadOnCheckpoint rearms it.
 */
using UnityEngine;

public class DoAction : MonoBehaviour
{
	public bool playSound = false;
	public bool playParticle = false;
	public ParticleSystem[] particle;
	public Sound sound;
	
	private bool on = true;
	
	private void OnTriggerEnter()
	{
		if ( on )
		{
			on = false;
			if ( playSound )
				sound.Play();
			
			if ( playParticle )
			{
				foreach ( ParticleSystem ps in particle )
				{
					// Empty slots in the particle array are skipped.
					if ( ps != null )
						ps.Play();
				}
			}
		}
	}
	
	void LoadOnCheckpoint()
	{
		on = true;
	}
}
