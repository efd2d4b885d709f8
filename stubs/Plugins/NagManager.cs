// Stand-in for the interstitial ("nag screen") service: it never has anything to show.
using UnityEngine;

public static class NagManager
{
	public static void Init()
	{
	}

	/// <summary>
	/// Shows nothing, so the caller goes on itself and exitCallback is never called.
	/// </summary>
	public static bool Show(string placement, NagCallback exitCallback)
	{
		return false;
	}
}
