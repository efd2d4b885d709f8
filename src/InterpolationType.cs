/*
 * Four interpolation modes with implicit values 0 to 3.
 */
using UnityEngine;

public enum InterpolationType {
	
    Linear,
    Smooth,
    Nearest,
    NearestPrevious

}
