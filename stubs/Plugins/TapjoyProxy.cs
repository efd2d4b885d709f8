// Stand-in for the Tapjoy offer wall: it offers nothing, so no currency is ever earned.
using UnityEngine;

public static class TapjoyProxy
{
	/// <summary>
	/// Raised when earned currency was added to the profile; never, here.
	/// </summary>
	public static TapjoyProxyCallback currencyUpdateCallback;

	public static void Init()
	{
	}

	public static void ShowFreeScrews()
	{
		Debug.Log("Offer wall: no free screws on offer");
	}

	public static void ShowFreeCoins()
	{
		Debug.Log("Offer wall: no free coins on offer");
	}
}
