using UnityEngine;

/// <summary>
/// Called when a camera effect ends.
/// </summary>
public delegate void CameraEffectCallback();
