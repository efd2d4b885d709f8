// Stand-in for the store plug-in (App Store / Google Play billing): prices from the game data; every purchase answers unpaid (only a test's own call can change that) and a restore restores nothing.
using System.Collections;
using UnityEngine;

/// <summary>
/// Answers each call one frame later, as a store answers asynchronously (the callers show a
/// "connecting" dialog before the call and hide it in the answer).
/// </summary>
public static class InAppPurchase
{
	/// <summary>
	/// For tests only, and set by nothing else: Buy answers paid while it is true.
	/// </summary>
	public static bool testPaid;

	private static bool pricesInitialized;

	public static bool PricesInitialized
	{
		get
		{
			return pricesInitialized;
		}
	}

	public static void InitPrices(IAPCallback callback)
	{
		Debug.Log("Store: prices");
		foreach (IAPData iap in GameManager.Data.inAppPurchases)
		{
			iap.PriceString = iap.debugPriceString;
		}
		pricesInitialized = true;
		InAppPurchaseAnswer.Send(callback, IAPID.None, true);
	}

	public static void Buy(IAPID id, IAPCallback callback)
	{
		Debug.Log("Store: buy " + id + (testPaid ? ", paid" : ", unpaid"));
		InAppPurchaseAnswer.Send(callback, id, testPaid);
	}

	/// <summary>
	/// Nothing was bought, so only the end call comes, with success: the restore itself worked.
	/// </summary>
	public static void RestorePurchases(IAPCallback callback)
	{
		Debug.Log("Store: restore, nothing to restore");
		InAppPurchaseAnswer.Send(callback, IAPID.None, true);
	}

	public static IAPID GetFullUpgradeIAPID(int carNumber)
	{
		return IAPID.FullUpgrade1 + carNumber - 1;
	}
}

/// <summary>
/// Carries one store answer to the next frame, then removes itself.
/// </summary>
public class InAppPurchaseAnswer : MonoBehaviour
{
	public static void Send(IAPCallback callback, IAPID id, bool success)
	{
		InAppPurchaseAnswer answer = new GameObject("InAppPurchaseAnswer").AddComponent<InAppPurchaseAnswer>();
		answer.StartCoroutine(answer.Answer(callback, id, success));
	}

	private IEnumerator Answer(IAPCallback callback, IAPID id, bool success)
	{
		yield return null;
		callback(id, success);
		Destroy(base.gameObject);
	}
}
