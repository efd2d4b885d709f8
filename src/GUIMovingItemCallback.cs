using UnityEngine;

/// <summary>
/// Called when a slide ends: 1 moved in, 0 moved out.
/// </summary>
public delegate void GUIMovingItemCallback(float position);
