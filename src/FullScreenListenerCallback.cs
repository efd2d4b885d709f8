using UnityEngine;

/// <summary>
/// Receives every touch that a FullScreenListener claims.
/// </summary>
public delegate void FullScreenListenerCallback(MyTouch touch);
