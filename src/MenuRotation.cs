/*
 * Spins this object about its vertical axis at 50 degrees per second.
 */
using UnityEngine;

public class MenuRotation : MonoBehaviour 
{
	void FixedUpdate () 
	{
		transform.Rotate (new Vector3 (0f, 50f * Time.fixedDeltaTime, 0f));
	}
}
