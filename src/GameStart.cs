/*
 * Instantiates the sync prefab as soon as this peer connects as a client or starts a server.
 */
using UnityEngine;

public class GameStart : MonoBehaviour 
{
	public Transform sync;

	void OnConnectedToServer()
	{
		Instantiate(this.sync);
	}
	
	void OnServerInitialized()
	{
		Instantiate(this.sync);
	}
}
