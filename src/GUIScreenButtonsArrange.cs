/*
 * Holds per-button placement data. On Awake each anchor records its object name, adds its world
 * position to the configured shift and copies its rotation.
 */
using UnityEngine;

[System.Serializable]
public class ButtonInfo {
	[HideInInspector]
	public string buttonName;
	[HideInInspector]
	public Quaternion rotation;
	
	public int angle;
	public int height;
	public Vector3 shift;
}

public class ButtonAnchor : MonoBehaviour {
	
	public ButtonInfo bi;
	
	void Awake () {
		bi.buttonName = gameObject.name;
		bi.shift += transform.position;
		bi.rotation = transform.rotation;
	}
}
