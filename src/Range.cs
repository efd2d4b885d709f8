using System;
using UnityEngine;

/// <summary>
/// A float interval editable in the inspector. Lerp maps 0..1 onto min..max and Normalize maps
/// back; neither clamps.
/// </summary>
[Serializable]
public class Range
{
	public float min;
	public float max;

	public Range()
	{
	}

	public Range(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	public float Lerp(float t)
	{
		return min + (max - min) * t;
	}

	public float Normalize(float value)
	{
		return (value - min) / (max - min);
	}
}
