/*
 * Radar item kinds with implicit values: None, Item, Enemy.
 */
using UnityEngine;

public enum RadarItemType {

	None,
	Item,
	Enemy

}
