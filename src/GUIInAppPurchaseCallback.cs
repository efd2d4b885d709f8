using UnityEngine;

/// <summary>
/// Called when a store screen or purchase closes.
/// </summary>
public delegate void GUIInAppPurchaseCallback(bool success);
