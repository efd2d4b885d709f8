/*
 * Switch that reacts to the car body, a wheel or a Walec object. It hides its own renderer and
 * collider, shows the wajcha2 model and removes the wall's renderer and collider. It then plays
 * explosion particles at the wall and switch particles at its own position. LoadOnCheckpoint
 * restores the switch, hides wajcha2 and brings the wall back.
 */
using UnityEngine;

public class Wajcha : MonoBehaviour
{
    public Transform wajcha1;
    public Transform wajcha2;
    public Transform wall;
    public ParticleSystem[] explosion;
    public ParticleSystem[] switchWajcha;
    public Sound sound = new Sound(AudioGroupID.Pickup);

	void Start () 
    {
        // Overrides any inspector value, so wajcha1 is always this object.
        wajcha1 = transform;
	}
	
    void OnTriggerEnter(Collider col)
    {
        switch (col.tag)
        {
            case "Player":
            case "Wheel":
            case "Walec":
                wajcha1.renderer.enabled = false;
                wajcha1.collider.enabled = false;
                wajcha2.renderer.enabled = true;
                wall.renderer.enabled = false;
                wall.collider.enabled = false;
                foreach (ParticleSystem P in explosion)
                {
                    GameManager.Particles.PlayParticles(P, wall.position, Quaternion.identity);
                }
                sound.Play();
                foreach (ParticleSystem p in switchWajcha)
                {
                    GameManager.Particles.PlayParticles(p, wajcha1.position, Quaternion.identity);
                }
                break;
        }
    }

    void LoadOnCheckpoint()
    {
        wajcha1.renderer.enabled = true;
        wajcha1.collider.enabled = true;
        
        wajcha2.renderer.enabled = false;
            
        wall.renderer.enabled = true;
        wall.collider.enabled = true;
    }
}
