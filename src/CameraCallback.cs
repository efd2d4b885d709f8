using UnityEngine;

/// <summary>
/// Called when a camera flyover ends.
/// </summary>
public delegate void CameraCallback();
