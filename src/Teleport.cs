/*
 * Teleporter that, when the car body enters, plays a sound, notifies GameManager.Car and plays the
 * optional particles at the target. It then moves the entering object to the target's y and z
 * while keeping its own x.
 */
using UnityEngine;



public class Teleport : MonoBehaviour
{
    public Transform target;
    public ParticleSystem particles;
    public Sound sound = new Sound(AudioGroupID.LevelElement);

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("Player"))
        {
            sound.Play();
            GameManager.Car.Teleport();
            if (particles != null)
            {
                GameManager.Particles.PlayParticles(particles, target.position, target.rotation);
            }
            col.transform.position = new Vector3(col.transform.position.x, target.position.y, target.position.z);
        }
    }
}
