/*
 * Counts the front wheel's open collision contacts and keeps CarPositionState.FrontWheelGrounded
 * true while at least one remains.
 */
using UnityEngine;

public class WheelColFront : MonoBehaviour 
{
	int enters = 0;

	void OnCollisionEnter(Collision col)
	{
		enters++;
		CarPositionState.FrontWheelGrounded = true;
	}

	public void CollisionExit(int count)
	{
		enters -= count;
		if (enters == 0)
			CarPositionState.FrontWheelGrounded = false;
	}

	void OnCollisionExit(Collision col)
	{
		enters--;
		if (enters == 0)
			CarPositionState.FrontWheelGrounded = false;
	}
}
