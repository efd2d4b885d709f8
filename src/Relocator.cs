/*
 * Carries the car to target's position when its body enters the trigger outside autopilot. Mover
 * waits until no other mover holds GameManager.Car.isJoinedToKinematic, then claims it. It pins
 * the car with a FixedJoint to a new kinematic helper object and steps that helper toward the
 * target, moving it only on frames where GameTime has advanced. Within one unit of the target it
 * releases the car with a velocity computed at the start and the negated spin it arrived with,
 * destroys the helper and clears the flag.
 */
using UnityEngine;
using System.Collections;

public class Relocator : MonoBehaviour
{
    public Transform target;
    public float time;
    Vector3 pos;
    Vector3 startPosition;
    Transform tran;
    bool isMoving;
    Rigidbody rigid;
    public Sound sound = new Sound(AudioGroupID.LevelElement);


    void Start()
    {
        // The target position is read once, so moving target later has no effect.
        pos = target.position;
    }

    void OnTriggerEnter(Collider col)
    {
        if (!GameManager.Gameplay.AutopilotMode && !isMoving && col.CompareTag("Player"))
        {
            rigid = col.rigidbody;
            StartCoroutine(Mover(rigid));
        }
    }

    IEnumerator Mover(Rigidbody col)
    {
        while (GameManager.Car.isJoinedToKinematic)
        {
            yield return null;
        }
        GameManager.Car.isJoinedToKinematic = true;
        isMoving = true;
        sound.Play();
        // The negated arrival spin serves both as a per-step Euler rotation of the helper and as
        // the car's angular velocity on release.
        Vector3 torque = -col.rigidbody.angularVelocity;
        GameObject go = new GameObject();
        go.AddComponent<Rigidbody>();
        go.rigidbody.isKinematic = true;
        FixedJoint fixedJoint = go.AddComponent<FixedJoint>();
        go.transform.position = col.position;
        fixedJoint.connectedBody = col.rigidbody;
        tran = go.transform;
        // Speed in units per second that covers the distance in time seconds: 30 units with time 3
        // gives 10.
        float way = Vector3.Distance(pos, tran.position) / time;
        float stop = GameManager.GameTime;
        // Computed once from this frame's deltaTime; it is the direction to the target times way,
        // unless the target is closer than one frame's travel.
        Vector3 velo = (Vector3.MoveTowards(tran.position, pos, way * Time.deltaTime) - tran.position) / Time.deltaTime;
        while (Vector3.Distance(pos, tran.position) > 1f)
        {
            // The GameTime check keeps the helper still on frames where game time has not
            // advanced.
            yield return new WaitForEndOfFrame();
            if (GameManager.GameTime > stop)
            {
                tran.position = Vector3.MoveTowards(tran.position, pos, way * Time.deltaTime);
                tran.Rotate(torque);
                stop = GameManager.GameTime;
            }
        }
        fixedJoint.connectedBody = null;
        rigid.velocity = velo;
        rigid.angularVelocity = torque;
        Destroy(go);
        isMoving = false;
        GameManager.Car.isJoinedToKinematic = false;
    }
}
