/*
 * Elevator that counts car body and wheel colliders inside its trigger. When the count goes from
 * zero to one it moves to targetTran's position, and when it falls back to zero it returns to its
 * start, each after timeDelay of game time. Starting either move first stops the other. Both moves
 * use SmoothDamp on game time, with a smooth time that begins as the remaining share of the full
 * trip time and shrinks as time passes. An optional elevatorAnimation loops from Start.
 */
using UnityEngine;
using System.Collections;

public class Winda : MonoBehaviour
{
    public Transform targetTran;
    public GameObject elevatorAnimation;

    Transform windaTran;
    Vector3 start, target;
    /// <summary>
    /// Counts colliders, not cars: the body and each wheel add one, so the return starts only after
    /// all of them have left.
    /// </summary>
    int enters = 0;
    float initialDistance;

    public int time = 10;
    public float timeDelay = 1;

    void Start()
    {
        windaTran = transform;
        start = windaTran.position;
        target = targetTran.position;
        initialDistance = Vector3.Distance(start, target);
        if (elevatorAnimation != null)
        {
            elevatorAnimation.animation.wrapMode = WrapMode.Loop;
            elevatorAnimation.animation.Play();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag.Equals("Player") || col.transform.tag.Equals("Wheel"))
        {
            enters++;
            if (enters == 1)
            {
                // Stopping first cancels a move in progress, so the new move starts from wherever
                // the elevator is.
                StopAllCoroutines();
                StartCoroutine(GoToTarget());
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.tag.Equals("Player") || col.transform.tag.Equals("Wheel"))
        {
            enters--;
            if (enters == 0)
            {
                StopAllCoroutines();
                StartCoroutine(GoToStart());
            }
        }
    }

    IEnumerator GoToTarget()
    {
        float time = GameManager.GameTime + timeDelay;
        while (GameManager.GameTime < time)
        {
            yield return null;
        }
        time = GameManager.GameTime;
        Vector3 velo = Vector3.zero;
        // Scales the full trip time by the remaining share of the distance: halfway along with
        // time 10 gives 5 s.
        float timeToEnd = this.time * Vector3.Distance(windaTran.position, target) / initialDistance;
        // Equals compares components with no tolerance, so the loop runs until the position
        // matches the target exactly.
        while (!windaTran.position.Equals(target))
        {
            // Subtracts the elapsed game time each frame, so the smooth time shrinks as the move
            // goes on.
            timeToEnd -= GameManager.GameTime - time;
            windaTran.position = Vector3.SmoothDamp(windaTran.position, target, ref velo, timeToEnd, Mathf.Infinity, GameManager.GameTime - time);
            time = GameManager.GameTime;
            yield return null;
        }
    }

    IEnumerator GoToStart()
    {
        float time = GameManager.GameTime + timeDelay;
        while (GameManager.GameTime < time)
        {
            yield return null;
        }
        time = GameManager.GameTime;
        Vector3 velo = Vector3.zero;
        float timeToEnd = this.time * Vector3.Distance(windaTran.position, start) / initialDistance;
        while (!windaTran.position.Equals(start))
        {
            timeToEnd -= GameManager.GameTime - time;
            windaTran.position = Vector3.SmoothDamp(windaTran.position, start, ref velo, timeToEnd, Mathf.Infinity, GameManager.GameTime - time);
            time = GameManager.GameTime;
            yield return null;
        }
    }
}
