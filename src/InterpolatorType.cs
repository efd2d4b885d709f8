/*
 * Declares interpolator kinds and, separately, spline kinds, both numbered implicitly from 0.
 */
using UnityEngine;

public enum InterpolatorType {

	Linear,
	Nearest,
	Hermite,
	Sinerp,
	Coserp

}

public enum SplineType {
    
	Linear,
	CatmullRom

}
