/*
 * Finish trigger. When the car body enters, it plays a sound and its child particle system and
 * turns off its collider so it fires only once. It then points the camera at its parent, ends the
 * run as Success and fires the FinalShot on the same object over 40 units. On Awake, if the
 * profile reports an iPhone, it drops quality to level 0 and halves the emission of every active
 * particle system in the scene.
 */
using UnityEngine;

public class Stop : MonoBehaviour
{
    ParticleSystem ps;
    public Sound sound = new Sound(AudioGroupID.LevelElement);

    void Start()
    {
        ps = gameObject.GetComponentInChildren<ParticleSystem>();
    }

    void Awake()
    {
        if(GameManager.GUIManager.ProfileManager.IsIPhone)
        {
            QualitySettings.SetQualityLevel(0);
            ParticleSystem[] allParticles = (ParticleSystem[])FindObjectsOfType(typeof(ParticleSystem));
            foreach (ParticleSystem P in allParticles)
            {
                P.emissionRate /= 2;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            sound.Play();
            collider.enabled = false;
            ps.Play();
            GameManager.CameraTarget = transform.parent;
            GameManager.Gameplay.FinishGameplay(GameplayFinishType.Success);
            // Requires a FinalShot on this object; with its default a of 20 the rise takes about 2
            // s.
            gameObject.GetComponent<FinalShot>().Shot(40);
        }
    }
}
