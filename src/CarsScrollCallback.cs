using UnityEngine;

/// <summary>
/// Called when the car carousel stops.
/// </summary>
public delegate void CarsScrollCallback();
