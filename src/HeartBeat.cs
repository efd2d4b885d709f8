using System.Collections;

using UnityEngine;

/// <summary>
/// Sends signal in the each time interval
/// Used to see that the user has active internet connection
/// from time to time
/// </summary>
public class HeartBeat : MonoBehaviour
{
	#region unity callbacks

	private void Start()
	{
		// Survives level loads so the ping keeps running for the whole session.
		DontDestroyOnLoad(gameObject);
		StartCoroutine(HeartBeatCoroutine());
	}

	#endregion

	private IEnumerator HeartBeatCoroutine()
	{
		while(true)
		{
			GameAnalytics.HeartBeat();

			// One ping when started, then one every 60 seconds, for as long as the object lives.
			yield return new WaitForSeconds(60.0f);
		}
	}

	#region static members

	public static void Create()
	{
		// Only one HeartBeat at a time; calling again does nothing.
		if (FindObjectOfType(typeof(HeartBeat)) != null) return;

		GameObject go = new GameObject("HeartBeat");
		go.AddComponent<HeartBeat>();
	}

	#endregion
}
