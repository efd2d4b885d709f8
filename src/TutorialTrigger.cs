using UnityEngine;

/// <summary>
/// Shows its tutorial once, then destroys itself.
/// </summary>
public class TutorialTrigger : MonoBehaviour
{
    public GUITutorialType tutorialType;
    public bool hideGameplayGUI = true;
    bool shown = false;

    void OnTriggerEnter(Collider col)
    {   
        // Destroy takes effect at the end of the frame, so the body and a wheel entering in the
        // same step would both show it.
        if (!shown && (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("Wheel")))
        {
            shown = true;
            GameManager.Gameplay.ShowTutorial(tutorialType, hideGameplayGUI);
            Destroy(gameObject);
        }
    }
}
