/*
 * Records a checkpoint when the player enters the trigger: it plays the sound, stores the respawn
 * position, saves the camera mode, and starts the child animation and particles. Start must have
 * run first, because it caches those child components. The trigger collider stays off until the
 * animation stops playing, so the sequence is not restarted partway through.
 */
using System.Collections;
using UnityEngine;

public class CheckpointHandler : MonoBehaviour
{
	
	public Sound sound = new Sound( AudioGroupID.Checkpoint );
	
	private Animation a;
	private ParticleSystem ps;
	
	private void Start()
	{
		a = gameObject.GetComponentInChildren<Animation>();
		ps = gameObject.GetComponentInChildren<ParticleSystem>();
	}
	
	private void OnTriggerEnter( Collider col )
	{
		if ( col.tag.Equals( "Player" ) )
		{
			sound.Play();
			// X is forced to zero; only this object's height and depth are kept.
			GameState.checkpoint = new Vector3( 0.0f, transform.position.y, transform.position.z );
			GameManager.CameraScript.SaveCamMode();
			a.Play();
			ps.Play();
			StartCoroutine( WaitForAnimation() );
		}
	}
	
	private IEnumerator WaitForAnimation()
	{
		collider.enabled = false;
		while ( a.isPlaying )
			yield return null;
		
		collider.enabled = true;
	}
	
}
