using UnityEngine;

/// <summary>
/// Four values, 0 to 3, in the order of CarSetup.carProgress; the names are save keys.
/// </summary>
public enum CarProgress {

	Acceleration, Speed, Handling, Nitro

}
