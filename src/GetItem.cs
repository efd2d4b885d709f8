/*
 * Pickup that, when the car body enters its trigger, plays each listed particle system at its own
 * pose through the shared particle manager. It then reports itself to Gameplay.ItemCollected,
 * plays a sound and destroys its GameObject.
 */
using UnityEngine;

public class GetItem : MonoBehaviour
{
    public ItemType itemType;
    public CollectableType collectableType;
    public ParticleSystem[] particles;
    public Sound sound = new Sound(AudioGroupID.Pickup);

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            for (int i = 0; i < particles.Length; i++)
            {
                GameManager.Particles.PlayParticles(particles[i], transform.position, transform.rotation);
            }

            // Passes this component itself, so the handler receives itemType and collectableType
            // before the Destroy below.
            GameManager.Gameplay.ItemCollected(this);

            sound.Play();
            Destroy(gameObject);
        }
    }
}
