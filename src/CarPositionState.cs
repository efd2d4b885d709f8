using UnityEngine;

/// <summary>
/// Where the car touches the ground. The wheels and the body set their own flag from their
/// collisions; TricksDetector reads the combinations below.
/// </summary>
public static class CarPositionState
{
	public static bool FrontWheelGrounded;
	public static bool BackWheelGrounded;
	public static bool BaseGrounded;

	public static bool WheelsGrounded
	{
		get { return FrontWheelGrounded && BackWheelGrounded; }
	}

	public static bool WheelsInAir
	{
		get { return !FrontWheelGrounded && !BackWheelGrounded; }
	}

	/// <summary>
	/// Nothing touches: no wheel and no body. A car lying on its body is not in the air.
	/// </summary>
	public static bool InAir
	{
		get { return WheelsInAir && !BaseGrounded; }
	}

	/// <summary>
	/// Riding on the front wheel alone, the body off the ground.
	/// </summary>
	public static bool WheelyFront
	{
		get { return FrontWheelGrounded && !BackWheelGrounded && !BaseGrounded; }
	}

	/// <summary>
	/// Riding on the back wheel alone, the body off the ground.
	/// </summary>
	public static bool WheelyBack
	{
		get { return BackWheelGrounded && !FrontWheelGrounded && !BaseGrounded; }
	}
}
