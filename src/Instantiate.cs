/*
 * After a network level load, spawns ghostController across the network at (-10, 0, 0). When a
 * player disconnects, its RPCs and objects are removed.
 */
using UnityEngine;

public class Instantiate : MonoBehaviour 
{
	public Transform ghostController;

	void OnNetworkLoadedLevel()
	{
		Network.Instantiate(this.ghostController, new Vector3 (-10 ,0 ,0), Quaternion.identity, 0);
	}

	void OnPlayerDisconnected(NetworkPlayer player) 
	{
		Network.RemoveRPCs(player, 0);
		Network.DestroyPlayerObjects(player);
	}
}
