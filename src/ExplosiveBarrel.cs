/*
 * Level hazard that ends the run with CarDestroyed when the car body (tag "Player") or a wheel
 * touches it, through either a trigger or a solid collision. The onBase and onWheels flags set
 * which of the two tags count. With disappear set, a hit also hides the first Renderer found on
 * the object or its children, along with its collider. A third case exists only in the trigger
 * path: an object tagged "Walec" sets it off with sound and hiding but does not end the run.
 * LoadOnCheckpoint shows the renderer and collider again.
 */
using UnityEngine;

public class ExplosiveBarrel : MonoBehaviour
{

    Renderer rend;
    /// <summary>
    /// Only onBase is initialised to true; onWheels and isABarrel start false, so only body hits
    /// count until they are set.
    /// </summary>
    public bool onWheels,isABarrel,onBase=true;
    public bool disappear=true;
    public Sound sound = new Sound(AudioGroupID.LevelElement);


    void Awake()
    {
        rend = gameObject.GetComponentInChildren<Renderer>();
    }


    void OnTriggerEnter(Collider col)
    {
        // A null Gameplay would throw on AutopilotMode, and in autopilot neither body nor wheel
        // hits do anything.
        if ((GameManager.Gameplay != null) && (!GameManager.Gameplay.AutopilotMode)) // jezeli autopilot to nie zniszczy auta
        {
            if (onBase && col.CompareTag("Player"))
            {
                sound.Play();
                if (disappear)
                {
                    rend.enabled = false;                       //schowanie sie obiektu
                    collider.enabled = false;
                    
                }
                GameManager.Gameplay.FinishGameplay(GameplayFinishType.CarDestroyed);   //konczenie gameplaya
            }
            else if (onWheels && col.CompareTag("Wheel"))
            {
                sound.Play();
                if (disappear)
                {
                    rend.enabled = false;                       //schowanie sie obiektu
                    collider.enabled = false;
                }
                GameManager.Gameplay.FinishGameplay(GameplayFinishType.CarDestroyed);   //konczenie gameplaya
            }
        }
        // This check sits outside the Gameplay block, so a Walec hit hides the barrel even in
        // autopilot or with no Gameplay, and it never ends the run.
        if (isABarrel && col.collider.CompareTag("Walec"))
        {
            sound.Play();
            if (disappear)
            {
                rend.enabled = false;                       //schowanie sie obiektu
                collider.enabled = false;
            }
        }
    }
    /// <summary>
    /// Applies the same body and wheel rules to solid contacts; there is no Walec case here.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if((GameManager.Gameplay!=null) && (!GameManager.Gameplay.AutopilotMode)) // jezeli autopilot to nie zniszczy auta
        {
            if (onBase && col.collider.CompareTag("Player"))
            {
                sound.Play();
                if (disappear)
                {
                    rend.enabled = false;                       //schowanie sie obiektu
                    collider.enabled = false;
                }
                GameManager.Gameplay.FinishGameplay(GameplayFinishType.CarDestroyed);   //konczenie gameplaya
            }
            else if (onWheels && col.collider.CompareTag("Wheel"))
            {
                sound.Play();
                if (disappear)
                {
                    rend.enabled = false;                       //schowanie sie obiektu
                    collider.enabled = false;
                }
                GameManager.Gameplay.FinishGameplay(GameplayFinishType.CarDestroyed);   //konczenie gameplaya
            }
        }
    }

    /// <summary>
    /// Restores only visibility and collision after a checkpoint reload; the flags are left as they
    /// were.
    /// </summary>
    void LoadOnCheckpoint()
    {
        rend.enabled = true;
        collider.enabled = true;
    }

}
