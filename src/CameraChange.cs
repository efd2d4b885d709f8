/*
 * Switches the camera to this trigger's mode and speed when a Player-tagged collider enters.
 */
using UnityEngine;

public class CameraChange : MonoBehaviour
{
	public CameraMode cameraMode;
	public Speed changeSpeed;
	
	private void OnTriggerEnter( Collider col )
	{
		if ( col.tag.Equals( "Player" ) )
			GameManager.CameraScript.SetMode( cameraMode, changeSpeed );
	}
	
}
