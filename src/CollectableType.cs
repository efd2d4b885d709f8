using UnityEngine;

/// <summary>
/// The names are translation keys, in lower case.
/// </summary>
public enum CollectableType {

	Chicken, Dwarf, Can

}
