using UnityEngine;

/// <summary>
/// Small float helpers.
/// </summary>
public static class Mathfx
{
	/// <summary>
	/// Moves current toward target by at most maxDelta; the last step lands exactly on target, so
	/// callers may wait for equality.
	/// </summary>
	public static float GoTo(float current, float target, float maxDelta)
	{
		if (Mathf.Abs(target - current) <= maxDelta)
		{
			return target;
		}

		return current < target ? current + maxDelta : current - maxDelta;
	}

	/// <summary>
	/// Sine of an angle in degrees.
	/// </summary>
	public static float Sin(float degrees)
	{
		return Mathf.Sin(degrees * Mathf.PI / 180.0f);
	}
}
