/*
 * Loads the main_menu scene on its first physics step.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    float timeToWait = 1.6f;

	void FixedUpdate ()
    {
        timeToWait = -10;
        if (timeToWait < 0)
            Application.LoadLevel("main_menu");
	}
}
