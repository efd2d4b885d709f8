using UnityEngine;

/// <summary>
/// Called when a button is pushed or held.
/// </summary>
public delegate void GUIButtonCallback(GUIButton sender, MyTouch touch);
