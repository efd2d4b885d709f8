/*
 * Trigger that, on the first entry of anything, slides train along z to target's z using
 * SmoothDamp driven by game time. The train's SphereCollider is enabled only while it moves.
 * LoadOnCheckpoint stops the move, puts the train back and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class TrainStart : MonoBehaviour
{
    bool isMoving;
    public Transform train;
    public Transform target;
    Vector3 targetPosition;
    Vector3 startPosition;
    public float timeToTarget = 1;

    void Start()
    {
        startPosition = train.position;
        // Keeps the train's own x and y, so only z changes.
        targetPosition = new Vector3(startPosition.x, startPosition.y, target.position.z);
    }

    void OnTriggerEnter(Collider col)
    {
        // isMoving stays true after arrival, so the train moves only once until LoadOnCheckpoint.
        if (!isMoving)
        {
            isMoving = true;
            // Started by name so that LoadOnCheckpoint can stop it by name.
            StartCoroutine("Move");
        }
    }

    IEnumerator Move()
    {
        float time = GameManager.GameTime;
        float deltaTime = 0;
        Vector3 velo = Vector3.zero;
        train.GetComponent<SphereCollider>().enabled = true;
        // A squared distance above 1 means the loop ends within one unit of the target.
        while (Vector3.SqrMagnitude(train.position - targetPosition) > 1)
        {
            // Passes the game-time delta to SmoothDamp, so the train stops whenever GameTime
            // stops.
            deltaTime = GameManager.GameTime - time;
            train.position = Vector3.SmoothDamp(train.position, targetPosition, ref velo, timeToTarget, Mathf.Infinity, deltaTime);
            time = GameManager.GameTime;
            yield return null;
        }
        train.GetComponent<SphereCollider>().enabled = false;
    }

    void LoadOnCheckpoint()
    {
        StopCoroutine("Move");
        train.position = startPosition;
        isMoving = false;
        train.GetComponent<SphereCollider>().enabled = false;
    }
}
