/*
 * Ends the run with CarDestroyed when the car body or a wheel enters its trigger, unless autopilot
 * is on or Gameplay is null.
 */
using UnityEngine;

public class TrainKiller : MonoBehaviour
{
    public Sound sound = new Sound(AudioGroupID.LevelElement);

    void OnTriggerEnter(Collider col)
    {
        if((GameManager.Gameplay != null) && (!GameManager.Gameplay.AutopilotMode))
        {
            if(col.CompareTag("Player") || col.CompareTag("Wheel"))
            {
                sound.Play();
                GameManager.Gameplay.FinishGameplay(GameplayFinishType.CarDestroyed);
            }
        }
    }
}
