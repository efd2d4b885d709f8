using UnityEngine;

/// <summary>
/// Called when the blinking delay is over.
/// </summary>
public delegate void GUIBlinkingItemCallback();
