/*
 * Seven speed levels with implicit values, from VerySlow at 0 to UltraFast at 6.
 */
using UnityEngine;

public enum Speed {
	
    VerySlow,
    Slow,
    Medium,
    Fast,
    VeryFast,
    SuperFast,
    UltraFast

}
