/*
 * On Awake, adds a WANServer or a LANServer component to match Info.type; any other value adds
 * nothing.
 */
using UnityEngine;

public class ChooseServer : MonoBehaviour {
	
	void Awake()
	{
		//tworzy co potrzeba
		if(Info.type == MultiState.WAN)
		{
			this.gameObject.AddComponent<WANServer> ();
		}
		else if(Info.type == MultiState.LAN)
		{
			this.gameObject.AddComponent<LANServer> ();
		}
	}
}
