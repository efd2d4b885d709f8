using System;

using UnityEngine;

/// <summary>
/// Product description structure
/// </summary>
[Serializable]
public class IAPData
{
	public IAPID    id;
	public string   debugAppStoreID;
	public string   appStoreID;
	public int      count;
	public string   debugPriceString;

	public string   translate;

	/// <summary>
	/// Empty until set, so a price never filled in shows as empty.
	/// </summary>
	private string priceString = string.Empty;

	#region Public members

	public string AppStoreID        { get { return appStoreID; }}
	public string PriceString       { get { return priceString; } set { priceString = value; } }

	#endregion

	#region Dummy

	/// <summary>
	/// Shared empty instance, for when no product matches.
	/// </summary>
	private static IAPData dummy = new IAPData();
	public static IAPData Dummy { get { return dummy; } }
	#endregion

	#region Add profit to profile

	public void UpdateProfile()
	{
		// Relies on the IAPID order: screw products lie between SCREWS_PACK and SCREWS_CHEST, cash
		// products between CASH_PACK and CASH_CHEST.
		if (id >= IAPID.SCREWS_PACK && id <= IAPID.SCREWS_CHEST)
		{
			PlayerProfile.Current.Screws += count;
			PlayerProfile.Current.SaveScrews();
		}
		else if (id >= IAPID.CASH_PACK && id <= IAPID.CASH_CHEST)
		{
			PlayerProfile.Current.Cash += count;
			PlayerProfile.Current.SaveCash();
		}
	}

	#endregion
}
