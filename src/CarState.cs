/*
 * Car stats kept in static fields, so every reader and writer shares one copy for the whole
 * session. Base values sit beside their actual counterparts, and only defaultCamera has a
 * non-default starting value, 1.
 */
using UnityEngine;

public static class CarState
{
	public static int mass;
	/// <summary>
	/// maximum speed 
	/// </summary>
	public static int vMax;
	/// <summary>
	/// скорость разгона  
	/// </summary>
	public static int acceleration;
	//coo friiction wheels 0-1
	public static float wheelFriction;
	public static int actualVMax;
	public static int actualAcceleration;
	public static float actualWheelFriction;
	
	public static int torquePower;
	
	public static int actualTorquePower;
	
	public static int activeWheels;
	public static int activeEngine;
	public static int activeBody;
	public static string message;
	public static bool speeder;
	
	public static int defaultCamera = 1;
}
