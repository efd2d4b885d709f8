/*
 * Item kinds with explicit values: Unknown at 0, then Screw and Collectable.
 */
using UnityEngine;

public enum ItemType {

	Unknown = 0,
	Screw = 1,
	Collectable = 2

}
