using UnityEngine;

/// <summary>
/// No arguments and no return value.
/// </summary>
public delegate void InterpolatorCallback();
