/*
 * Languages with explicit values, where Default is 0.
 */
using UnityEngine;

public enum Language {
	
    Default = 0,
    German = 1,
    French = 2,
    Spanish = 3,
	Italian = 4,
	Polish = 5

}
