/*
 * Functions a key can serve, with explicit values and Custom at 0.
 */
using UnityEngine;

public enum MyKeyFunction {
	
	Custom = 0,
	OK = 1,
	Cancel = 2,
	Pause = 3
}
