/*
 * Range tests that ignore height: one uses a strict circle and the other an inclusive square. An
 * offset of (3,0,4) with range 5 fails the circle test and passes the square test.
 */
using UnityEngine;

public class Dist
{

    public static bool IsInRangeXZ(Vector3 diff, float range)
	{
		return diff.x*diff.x+diff.z*diff.z < range*range;
	}
	
	public static bool IsInRangeAbsXZ(Vector3 diff, float range)
	{
		return Mathf.Abs(diff.x) <= range && Mathf.Abs(diff.z) <= range;
	}
}
