/*
 * Keeps static power-up state. Three active slots hold power numbers, with -1 for an empty slot,
 * and Check turns them into boolean flags.
 */
using UnityEngine;

public static class PowerUpState
{
	public static int[] activePowers = new int[] { -1, -1, -1 };
	
	public static bool nitro = true;
	
	public static bool kickStart = false;
	public static bool power3 = false;
	public static bool power4 = false;
	public static bool power5 = false;
	
	public static void Check()
	{
		// The flags are cleared first, so only the current slots set them. Nitro ends up true in
		// every case, because it is reset to true and value 0 sets it true again. Values outside 0
		// to 4, including -1, match no case.
		nitro = true;
		kickStart = false;
		power3 = false;
		power4 = false;
		power5 = false;
		foreach ( int power in activePowers )
		{
			switch ( power )
			{
				case 0:
					nitro = true;
					break;
				case 1:
					kickStart = true;
					break;
				case 2:
					power3 = true;
					break;
				case 3:
					power4 = true;
					break;
				case 4:
					power5 = true;
					break;
			}
		}
	}
}
