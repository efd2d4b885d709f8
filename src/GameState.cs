/*
 * Static fields hold state that is shared between scripts: level number, camera mode and speed,
 * checkpoint position, start time, counters and flags.
 */
using UnityEngine;

public static class GameState
{
	public static int levelNumber;
	public static bool stuffSet = false;
	
	public static CameraMode cameraMode;
	public static Speed cameraSpeed;
	
	/// <summary>
	/// CheckpointHandler writes this value with x set to zero.
	/// </summary>
	public static Vector3 checkpoint = Vector3.zero;
	public static float startTime = 0.0f;
	
	public static int levelCounter = 0;
	public static int[] ghostAddsCounter = new int[5];
	
	public static float animTime = 0.0f;
	public static bool friend = false;
	public static bool me = false;
}
