/*
 * Launch pad that works while the car body is in its trigger and the pad is idle. It waits
 * timeDelay of game time, pushes its own rigidbody up along its local axis on ten consecutive
 * game-time ticks, then rests for half a second. The off flag blocks new jumps for the whole
 * sequence, so OnTriggerStay restarts it only after the rest.
 */
using UnityEngine;
using System.Collections;

public class Jumper : MonoBehaviour
{
    Rigidbody rigid;
    public float timeDelay = 1;
    public int power = 10;
    bool off = true;
    public Sound sound = new Sound(AudioGroupID.LevelElement);

    void Start()
    {
        // The force goes to this object's own rigidbody, not to the car's.
        rigid = rigidbody;
    }

    void OnTriggerEnter(Collider col)
    {
        if (off)
        {
            if (col.CompareTag("Player"))
            {
                StartCoroutine(Jump());
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (off)
        {
            if (col.CompareTag("Player"))
            {
                StartCoroutine(Jump());
            }
        }
    }

    IEnumerator Jump()
    {
        off = false;
        sound.Play();
        float time = GameManager.GameTime + timeDelay;
        while (GameManager.GameTime < time)
        {
            yield return null;
        }
        // Each pass waits until GameTime changes, so the force lands on ten distinct ticks; with
        // power 10 each push is 1000 × CarState.mass.
        for (int i = 0; i < 10; i++)
        {
            time = GameManager.GameTime;
            while (time == GameManager.GameTime)
            {
                yield return null;
            }
            rigid.AddRelativeForce(Vector3.up * power * 100 * CarState.mass);
        }

        time = GameManager.GameTime + 0.5f;
        while (GameManager.GameTime < time)
        {
            yield return null;
        }
        off = true;
    }
}
