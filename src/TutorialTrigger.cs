using UnityEngine;

/// <summary>
/// Shows its tutorial once, then destroys itself.
/// </summary>
public class TutorialTrigger : MonoBehaviour
{
    public GUITutorialType tutorialType;
    public bool hideGameplayGUI = true;

    void OnTriggerEnter(Collider col)
    {   
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("Wheel"))
        {
            GameManager.Gameplay.ShowTutorial(tutorialType, hideGameplayGUI);
            Destroy(gameObject);
        }
    }
}
