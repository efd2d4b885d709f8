/*
 * Spawns copies of the listed particle prefabs when the car body, a wheel or a Walec object
 * touches this object. Trigger contacts and solid collisions are handled separately, and
 * onlyTrigger and onlyCollider switch off the other path. Body hits need onBaseCollision and wheel
 * hits need onWheelCollision; with spawnOnCar the effects appear at the touching object's position
 * instead of this object's. The Walec case needs isABarrel, always spawns here and exists only in
 * the trigger path. Copies get identity rotation and this class never destroys them.
 */
using UnityEngine;

public class JoinParticles : MonoBehaviour
{
    public bool spawnOnCar;
    public ParticleSystem[] particles;
    public bool isABarrel;
    /// <summary>
    /// onlyTrigger skips OnCollisionEnter and onlyCollider skips OnTriggerEnter, so setting both
    /// disables all spawning.
    /// </summary>
    public bool onlyTrigger;
    public bool onlyCollider;
    public int[] index;
    /// <summary>
    /// These two default to true, unlike the other flags.
    /// </summary>
    public bool onBaseCollision=true, onWheelCollision=true;

    static void Start()
    {
        print("static print");
    }

    void OnTriggerEnter(Collider col)
    {
        if (!onlyCollider)
        {
            // col.tag is the entering GameObject's tag; any other tag falls through with no
            // effect.
            switch (col.tag)
            {
                case "Player":
                    if (onBaseCollision == true)
                    {
                        if (spawnOnCar)
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                // Uses the car's transform at the moment of contact, so the
                                // effects start where the car is, not at this object.
                                Instantiate(particles[i], col.transform.position, Quaternion.identity);
                            }

                        }
                        else
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                Instantiate(particles[i], transform.position, Quaternion.identity);
                            }
                        }
                    }
                    break;
                case "Wheel":
                    if (onWheelCollision == true)
                    {
                        if (spawnOnCar)
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                Instantiate(particles[i], col.transform.position, Quaternion.identity);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                Instantiate(particles[i], transform.position, Quaternion.identity);
                            }
                        }
                    }
                    break;
                // The Walec case ignores spawnOnCar and has no counterpart in the collision path.
                case "Walec":
                    if (isABarrel)
                    {
                        for (int i = 0; i < particles.Length; i++)
                        {
                            Instantiate(particles[i], transform.position, Quaternion.identity);
                        }
                    }
                    break;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (!onlyTrigger)
        {
            // Uses the tag of the collider that was hit, which can sit on a child of the
            // rigidbody's object.
            switch (col.collider.tag)
            {
                case "Player":
                    if(onBaseCollision == true)
                    {
                        if (spawnOnCar)
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                // Spawns at the hit collider's own transform rather than at the
                                // rigidbody root.
                                Instantiate(particles[i], col.collider.transform.position, Quaternion.identity);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                Instantiate(particles[i], transform.position, Quaternion.identity);
                            }
                        }
                    }                    
                    break;
                case "Wheel":
                    if (onWheelCollision == true)
                    {
                        if (spawnOnCar)
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                Instantiate(particles[i], col.collider.transform.position, Quaternion.identity);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < particles.Length; i++)
                            {
                                Instantiate(particles[i], transform.position, Quaternion.identity);
                            }
                        }
                    }
                    break;
            }
        }
    }
}
