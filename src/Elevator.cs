/*
 * While inside the trigger, a Player body is pushed along direction with a force scaled by power
 * and the car mass. Any rigidbody inside loses gravity until it exits.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
	public int power;
	public Vector3 direction;

	private void OnTriggerStay( Collider col )
	{
		if ( col.tag.Equals( "Player" ) )
			col.rigidbody.AddForce( direction * power * CarState.mass );

		if (col.rigidbody != null)
			col.rigidbody.useGravity = false;
	}

	private void OnTriggerExit( Collider col )
	{
		if (col.rigidbody != null)
			col.rigidbody.useGravity = true;
	}
}
