/*
 * Destroys its object after timeShift seconds of GameManager.GameTime. The attached particle
 * system's playback is paused while the component is disabled and resumed when it is enabled.
 */
using System.Collections;
using UnityEngine;

public class DestroyAfterSecond : MonoBehaviour
{
	public float timeShift = 1.0f;
	
	IEnumerator Start()
	{
		float time = GameManager.GameTime + timeShift;
		while ( time > GameManager.GameTime )
		{
			yield return null;
		}
		Destroy( gameObject );
	}
	
	void OnEnable()
	{
		particleSystem.playbackSpeed = 1f;
	}

	void OnDisable()
	{
		particleSystem.playbackSpeed = 0f;
	}
}
