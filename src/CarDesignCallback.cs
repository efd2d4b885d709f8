using UnityEngine;

/// <summary>
/// Called when a car part is picked or bought.
/// </summary>
public delegate void CarDesignCallback(int carNumber, CarPart carPart, int carPartNumber);
