using UnityEngine;

public class ChangeMainCam : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Turns off the camera on the parent object, so this object's camera can take over.
        transform.parent.camera.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
