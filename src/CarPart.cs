using UnityEngine;

/// <summary>
/// Six parts, 0 to 5, in the order of CarSetup.parts; the names are save keys.
/// </summary>
public enum CarPart {

	Front, Middle, Back, Wheels, BackWheels, Material

}
