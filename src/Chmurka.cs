/*
 * Makes a platform solid only for a player body or wheel that arrives from above, using a count of
 * overlapping Player and Wheel colliders.
 */
using UnityEngine;

public class Chmurka : MonoBehaviour
{
	
	public Collider platformCol;
	
	private int enters = 0;
	
	private Transform tran;
	
	// Use this for initialization
	void Start()
	{
		tran = transform;
	}
	
	void OnTriggerEnter( Collider col )
	{
		if ( col.CompareTag( "Player" ) || col.CompareTag( "Wheel" ) )
		{
			if ( enters == 0 )
			{
				// Only the first entry decides: a falling collider, or one more than four units
				// above this object, turns the platform collider on.
				if ( col.rigidbody.velocity.y < 0 || col.transform.position.y > tran.position.y + 4.0f )
					platformCol.enabled = true;
				else
					platformCol.enabled = false;
			}
			
			enters++;
		}
	}
	
	void OnTriggerExit( Collider col )
	{
		if ( col.CompareTag( "Player" ) || col.CompareTag( "Wheel" ) )
		{
			// The platform turns off only when the last counted collider has left.
			enters--;
			if ( enters == 0 )
				platformCol.enabled = false;
		}
	}
	
}
