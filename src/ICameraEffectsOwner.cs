/*
 * Contract for an object that exposes a camera effect plane, its MonoBehaviour and a settable
 * position.
 */
using UnityEngine;

public interface ICameraEffectsOwner {

	CameraEffectPlane Plane { get;  }
	MonoBehaviour CameraMonoBehaviour { get; }
	Vector3 Position { get;set; }

}
