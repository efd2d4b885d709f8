/*
 * On Awake, adds a WANClient or a LANClient component to match Info.type; any other value adds
 * nothing.
 */
using UnityEngine;

public class ChooseClient : MonoBehaviour 
{
	void Awake () 
	{
		//tworzy co potrzeba
		if(Info.type == MultiState.WAN)
		{
			this.gameObject.AddComponent<WANClient> ();
		}
		else if(Info.type == MultiState.LAN)
		{
			this.gameObject.AddComponent<LANClient> ();
		}
	}
}
