using UnityEngine;

/// <summary>
/// Called when the autopilot offer is declined or fails.
/// </summary>
public delegate void AutopilotCallback();
