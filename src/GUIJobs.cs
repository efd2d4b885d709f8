/*
 * Holds a static counter on Cash that RzucMonete raises by ten per call, plus an empty
 * GUIPresetManager subclass.
 */
using UnityEngine;

public static class Cash
{
	public static int pieniazki = 0;
	
	public static void RzucMonete()
	{
		pieniazki += 10;
	}
}

public class GUIJobs : GUIPresetManager
{
}
