/*
 * Boost pad that calls GameManager.Car.Kick when the car body is in its trigger. It then hides
 * itself and its collider for five seconds of game time, or until Gameplay.GameplayStarted becomes
 * false. The sound plays only on entry; OnTriggerStay repeats the kick and the hiding.
 */
using UnityEngine;
using System.Collections;

public class SpeedChange : MonoBehaviour
{
    public Sound sound = new Sound(AudioGroupID.Pickup);

    void OnTriggerEnter(Collider col)
    {
        if (col.collider.CompareTag("Player"))
        {
            Change();
            StartCoroutine(Disappear());
            sound.Play();
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.collider.CompareTag("Player"))
        {
            Change();
            StartCoroutine(Disappear());
        }
    }

    void Change()
    {
        GameManager.Car.Kick();
    }

    IEnumerator Disappear()
    {
        float time = GameManager.GameTime + 5;
        collider.enabled = false;
        renderer.enabled = false;
        // Ends early once gameplay is no longer started, so the pad is visible again when the next
        // run begins.
        while (time > GameManager.GameTime && GameManager.Gameplay.GameplayStarted)
        {
            yield return null;
        }
        collider.enabled = true;
        renderer.enabled = true;
    }
}
