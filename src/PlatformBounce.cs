/*
 * Platform that is knocked along its local up axis when a rigidbody hits it while moving
 * vertically. The hitter's vertical velocity sets the starting speed, which falls by step on each
 * physics step until it is near zero. It then keeps changing at half the rate, carrying the
 * platform back until it reaches or passes its starting height, where the bounce stops.
 */
using UnityEngine;

public class PlatformBounce : MonoBehaviour
{
    float startPos;
    bool isBouncing = false;
    float direction;
    float actualDirection;
    float step;
    bool back = false;
    Transform tran;

    void Start()
    {
        tran = transform;
        startPos = tran.position.y;
    }

    void FixedUpdate()
    {
        if (isBouncing && !back)
        {

            tran.Translate(Vector3.up * Time.fixedDeltaTime * actualDirection);
            actualDirection -= step;
            // Near zero speed the outward phase ends; halving step makes the return accelerate at
            // half the rate.
            if ((Mathf.Abs(actualDirection) < 0.1f) && !back)
            {
                
                step = step/2;
                back = true;
            }
        }
        else if (isBouncing && back)
        {
            tran.Translate(Vector3.up * Time.fixedDeltaTime * actualDirection);
            actualDirection -= step;
            // The sign of direction tells which side the platform left from, so the bounce stops
            // once it is back at or past the start height from that side.
            if(direction<0)
            {
                if(tran.position.y>=startPos)
                {
                    back = false;
                    isBouncing = false;
                }
            }
            if (direction > 0)
            {
                if (tran.position.y <= startPos)
                {
                    back = false;
                    isBouncing = false;
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Ignores hits while a bounce runs, so one cycle finishes before another starts.
        if (!isBouncing)
        {
            // Prefers the parent's rigidbody, so a hit on a child collider uses the velocity of
            // the whole body.
            Transform go = col.transform.parent;
            if (go && go.rigidbody)
            {
                Bounce(go.rigidbody);
            }
            else
            {
                Bounce(col.rigidbody);
            }
        }
    }

    void Bounce (Rigidbody rigid)
    {
        // A hit with no vertical speed does not move the platform.
        if (rigid.velocity.y == 0)
            return;
        isBouncing = true;
        // Fast hits (|v|>10) are damped by 5; slow ones are strengthened by 2.
        direction = rigid.velocity.y;
        if (direction > 10)
        {
            direction -= 5;
            actualDirection = direction;
        }
        else if (direction>0)
        {
            direction += 2;
            actualDirection = direction;
        }
        else if(direction <-10)
        {
            direction += 5;
            actualDirection = direction;
        }
        else if(direction<0)
        {
            direction -= 2;
            actualDirection = direction;
        }
        // The speed reaches zero in 1/(5·fixedDeltaTime) steps whatever the hit speed: a hit at
        // -12 gives direction -7 and, at a 0.02 step, step -0.7, so the platform moves down for 10
        // steps before turning.
        step = direction * Time.fixedDeltaTime * 5;
    }
}
