/*
 * Spike trap that cycles on game time. After startDelay the glow renderer toggles six times 0.1 s
 * apart, then the birth animation plays. Next the collider turns on for actionDelay, the death
 * animation plays and the collider turns off again. Control runs only after LoadOnStart, which
 * stops any running cycle and resets to the off state first. Any object entering the armed trigger
 * ends the run with CarDestroyed unless autopilot is on.
 */
using UnityEngine;
using System.Collections;

public class KolceKiller : MonoBehaviour
{
    public float startDelay = 0;
    public Animation anim;
    public Renderer glow;
    public float actionDelay = 2;
    public Sound sound = new Sound(AudioGroupID.LevelElement);
    public Sound explosion = new Sound(AudioGroupID.LevelElement);

    void Start()
    {
        glow.enabled = false;
    }


    IEnumerator Control()
    {
        float time = GameManager.GameTime + startDelay;
        while (GameManager.GameTime < time)
        {
            yield return null;
        }
        while (true)
        {

            // In later cycles time was set after the death animation, so the first wait here gives
            // the off phase its actionDelay length; six toggles leave the glow off again.
            for (int i = 0; i < 6; i++)
            {
                while (GameManager.GameTime < time)
                {
                    yield return null;
                }
                time += 0.1f;
                glow.enabled = !glow.enabled;

            }

            sound.Play();
            anim.Play("birth");
            anim.PlayQueued("idle_on");
            // The collider is armed only after birth finishes.
            while (anim.IsPlaying("birth"))
            {
                yield return null;
            }
            time = GameManager.GameTime + actionDelay;
            collider.enabled = true;
            while (GameManager.GameTime < time)
            {
                yield return null;
            }
            anim.Play("death");
            anim.PlayQueued("idle_off");
            while (anim.IsPlaying("death"))
            {
                yield return null;
            }
            time = GameManager.GameTime + actionDelay;
            collider.enabled = false;
        }
    }

    void LoadOnStart()
    {
        StopAllCoroutines();
        anim.Play("death");
        glow.enabled = false;
        collider.enabled = false;
        StartCoroutine(Control());
    }

    void OnTriggerEnter(Collider col)
    {
        // There is no tag check, so any entering object ends the run.
        if(!GameManager.Gameplay.AutopilotMode)
        {
            GameManager.Gameplay.FinishGameplay(GameplayFinishType.CarDestroyed);
            explosion.Play();
        }
    }
}
