/*
 * Turns the car's airborne, wheel-contact and pitch state into tricks reported to
 * GameManager.Gameplay. FixedUpdate drives it: in the air it awards air time and flips, and on the
 * ground it grades the landing and times wheelies. Any air or flip award sets needLanding. That
 * flag decides whether the first wheel touch opens a graded landing or fails the combo, and
 * FinishCombo clears every flag.
 */
using UnityEngine;

public class TricksDetector : MonoBehaviour
{
    Transform myTransform;

    const float wheelyDuration = 1f;
    const float startFlyDuration = 1f;
    const float initialInAirDuration = 3f;
    const float nextInAirDuration = 2f;
    const float bestLandingDuration = 0.03f;
    const float goodLandingDuration = 1f;
    const float flipAngleStart = 60f;

    bool wheelyStarted = false;
    bool wheelyFinished = false;
    float wheelyTimeStart = 0f;

    bool inAir = false;
    float inAirTimeStart = 0f;
    float inAirDuration = initialInAirDuration;
    bool needLanding = false;
    bool landing = false;
    float landingTimeStart = 0f;

    bool frontFlipStarted = false;
    bool backFlipStarted = false;

    void Awake()
    {
        myTransform = transform;
    }

    /// <summary>
    /// Clears every flag before reporting so the next step starts a fresh combo; the timers need no
    /// reset because each is set again when its phase begins.
    /// </summary>
    void FinishCombo(bool success)
    {
        backFlipStarted = false;
        frontFlipStarted = false;
        wheelyStarted = false;
        wheelyFinished = false;
        inAir = false;
        landing = false;
        needLanding = false;
        GameManager.Gameplay.FinishTrickCombo(success);
    }

    void DetectInAirTime()
    {
        float time = GameManager.GameTime;
        // The first award comes after 3 s and is worth 3, then one every 2 s worth 2: airborne at
        // t=10 gives Air 3 past t=13, then Air 2 past t=15. Advancing the start instead of setting
        // it to now keeps the steps from drifting.
        if (time > inAirTimeStart + inAirDuration)
        {
            GameManager.Gameplay.AddTrick(TrickType.Air, (int)inAirDuration);
            needLanding = true;
            inAirTimeStart += inAirDuration;
            inAirDuration = nextInAirDuration;
        }
    }

    void DetectLanding()
    {
        float time = GameManager.GameTime;
        // Grading happens on a step after first contact, once both wheels are down; the gap from
        // first contact gives best under 0.03 s, good under 1 s, and weak otherwise.
        if (landing && CarPositionState.WheelsGrounded)
        {
            landing = false;
            if (time < landingTimeStart + bestLandingDuration)
            {
                GameManager.Gameplay.AddTrick(TrickType.BestLanding);
            }
            else if (time < landingTimeStart + goodLandingDuration)
            {
                GameManager.Gameplay.AddTrick(TrickType.GoodLanding);
            }
            else
            {
                GameManager.Gameplay.AddTrick(TrickType.WeakLanding);
            }
            FinishCombo(true);
        }
        else
        {
            if (inAir)
            {
                if (CarPositionState.FrontWheelGrounded || CarPositionState.BackWheelGrounded)
                {
                    // A wheel touching after air time or a flip starts the landing clock; touching
                    // before any trick was earned ends the combo as failed.
                    if (needLanding)
                    {
                        needLanding = false;
                        landing = true;
                        landingTimeStart = GameManager.GameTime;
                    }
                    else
                        FinishCombo(false);
                }
            }
        }
    }

    /// <summary>
    /// Drops the sideways part of the nose direction and measures it against world forward, giving
    /// 0–180 while the nose points down and 180–360 while it points up, so one full rotation sweeps
    /// the whole range.
    /// </summary>
    float GetFlipAngle()
    {
        Vector3 flipVector = myTransform.forward;
        flipVector.x = 0f;
        flipVector.Normalize();

        float angle = Vector3.Angle(flipVector, Vector3.forward);
        if (flipVector.y > 0f)
            angle = 360f - angle;
        return angle;
    }

    void DetectFlip()
    {
        float angle = GetFlipAngle();

        // A front flip arms when the nose dips more than 60° and counts once the angle passes 300,
        // that is, once the nose is back within 60° above level; falling back under 60 disarms it.
        if (frontFlipStarted)
        {
            if (angle < flipAngleStart)
            {
                frontFlipStarted = false;
            }
            else if (angle > 300f)
            {
                GameManager.Gameplay.AddTrick(TrickType.FrontFlip);
                needLanding = true;
                frontFlipStarted = false;
            }
        }
        else
        {
            if (angle > flipAngleStart && angle < 180f)
                frontFlipStarted = true;
        }

        // Mirror of the front flip: it arms with the nose more than 60° up (180–300), counts on
        // reaching under 60, and disarms above 300.
        if (backFlipStarted)
        {
            if (angle > 300f)
            {
                backFlipStarted = false;
            }
            else if (angle < flipAngleStart)
            {
                GameManager.Gameplay.AddTrick(TrickType.BackFlip);
                needLanding = true;
                backFlipStarted = false;
            }
        }
        else
        {
            if (angle < 300f && angle > 180f)
                backFlipStarted = true;
        }
    }

    void DetectWheely()
    {
        if (CarPositionState.WheelyBack || CarPositionState.WheelyFront)
        {
            if (!wheelyStarted)
            {
                wheelyStarted = true;
                wheelyTimeStart = GameManager.GameTime;
            }
            else
            {
                if (!wheelyFinished && GameManager.GameTime > wheelyTimeStart + wheelyDuration)
                {
                    wheelyFinished = true;
                    GameManager.Gameplay.AddTrick(CarPositionState.WheelyBack ? TrickType.WheelyBack : TrickType.WheelyFront);
                }
            }
        }
        else
        {
            // Only a scored wheely that ends on both wheels closes the combo as a success; it
            // calls Gameplay directly, so the flags FinishCombo would clear stay set.
            if (wheelyFinished)
            {
                if (CarPositionState.WheelsGrounded)
                    GameManager.Gameplay.FinishTrickCombo(true);
            }
            wheelyStarted = false;
            wheelyFinished = false;
        }
    }

    void FixedUpdate()
    {
        if (CarPositionState.InAir)
        {
            if (!inAir)
            {
                inAir = true;
                landing = false;
                needLanding = false;
                wheelyStarted = false;
                wheelyFinished = false;
                inAirTimeStart = GameManager.GameTime;
                inAirDuration = initialInAirDuration;
            }
            DetectInAirTime();
            DetectFlip();
        }
        else
        {
            DetectLanding();
            DetectWheely();
            // Cleared after DetectLanding, so the first grounded step still sees inAir and can
            // judge the touchdown.
            inAir = false;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (CarPositionState.WheelsInAir)
        {
            FinishCombo(false);
        }
    }
}
