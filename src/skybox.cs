/*
 * Moves this object to the target's position each physics step, leaving its rotation unchanged.
 */
using UnityEngine;

public class skybox : MonoBehaviour
{
	public Transform TargetTransform;
	Transform myTransform;    	

	void Start() {
		myTransform = transform;
	}

	void FixedUpdate() {
		Vector3 point = TargetTransform.position;
		myTransform.position = point;
	}
}
