/*
 * Ends gameplay with CarDestroyed when any collider whose tag is not in the exempt list enters
 * this trigger, first spawning every particle prefab at the bomb's position and rotation.
 */
using UnityEngine;

public class Bomb : MonoBehaviour 
{
    public ParticleSystem[] particles;

    void OnTriggerEnter (Collider collider)
	{
		string tag = collider.gameObject.tag;
		if (tag != "Player" && 
            tag != "Wheel" && 
            tag != "ignorebomb" && 
            tag != "pCrystal" && 
            tag != "srobka" &&
            tag != "checkpoint" &&
            tag != "powerup") 
		{
			foreach (ParticleSystem p in particles)
				Instantiate (p, transform.position, transform.rotation);
            Debug.Log ("bomb: " + tag + " " + collider.gameObject.name);
			GameManager.Gameplay.FinishGameplay (GameplayFinishType.CarDestroyed);
		}
	}
}
