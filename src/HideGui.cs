/*
 * Two seconds after starting, looks up nine named scene objects and turns off each one's
 * MeshRenderer, hiding them while they stay active.
 */
using System.Collections;
using UnityEngine;

public class HideGui : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(2f);
		string[] names = new string[]
		{
			"sm_autopilot",
			"sm_autopilot_jumpin",
			"sm_buttons_cash",
			"sm_counting",
			"sm_font16",
			"sm_font22",
			"sm_font40",
			"sm_gui",
			"sm_pause"
		};
		foreach (string name in names)
		{
			GameObject.Find(name).GetComponent<MeshRenderer>().enabled = false;
		}
		yield break;
	}
}
