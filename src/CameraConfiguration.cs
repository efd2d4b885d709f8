using System;
using UnityEngine;

/// <summary>
/// One camera mode of CameraControl (an entry of camMode, indexed by CameraMode): where the camera
/// sits and where it looks, both relative to the followed point.
/// </summary>
[Serializable]
public class CameraConfiguration
{
	public Vector3 shift;
	public Vector3 cameraTarget;
}
