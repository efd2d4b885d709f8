/*
 * Key kinds with explicit values; Total at 3 equals the number of members before it.
 */
using UnityEngine;

public enum MyKey {
	
	None = 0,
	Escape = 1,
	Any = 2,
	Total = 3
}
