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
		// Relies on the IAPID order: screw products lie between Screws1 and Screws4, cash
		// products between Coins1 and Coins4.
		if (id >= IAPID.Screws1 && id <= IAPID.Screws4)
		{
			PlayerProfile.Current.Screws += count;
			PlayerProfile.Current.SaveScrews();
		}
		else if (id >= IAPID.Coins1 && id <= IAPID.Coins4)
		{
			PlayerProfile.Current.Cash += count;
			PlayerProfile.Current.SaveCash();
		}
	}

	#endregion
}
