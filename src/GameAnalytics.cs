/*
 * Builds analytics events and posts them as one JSON form field to a stats server, and forwards
 * some of them to the NativeCode SendFlurryData bridge. Public entry points for purchases,
 * upgrades, unlocks, finish or fail, heartbeat and menu visits each choose a category, a name, and
 * up to two options and two values. SendEvent passes these to PrepareString, which adds device,
 * profile and current-job fields before GameManager.SendPostData starts the upload.
 * SendNagAnalytics builds its own payload with a different game ID and field set. Every event
 * reads scene and profile state when it is sent, so the same call reports a different pack or
 * stage depending on whether a GameplayManager exists.
 */
using UnityEngine;
using System.Collections;
using Procurios.Public;
 
public class GameAnalytics
{
	private const string GAME_ID = "POCKET_TRUCKS_GAMELAB";
	private const string NAG_PROJECT_ID = "PocketTrucks";
	private const string URL = "http://stats.example:54565";
		
	/// <summary>
	/// Any platform other than Android is reported as iOS, including the editor and desktop builds.
	/// </summary>
	private static string PlatformID {
		get { return Application.platform == RuntimePlatform.Android ? "Android" : "iOS"; }
	}
	
	private static string UniqueID {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}
	
	/// <summary>
	/// Spaces become underscores; every other character passes through unchanged.
	/// </summary>
	private static string DeviceID {
		get { return SystemInfo.deviceName.Replace(" ", "_"); }
	}	
	
	private static string OSVersion {
		get { return SystemInfo.operatingSystem; }
	}
	
	/// <summary>
	/// When no GameplayManager is found, as in menus, the pack index is reported as -1.
	/// </summary>
	private static string Package {
		get { return GameManager.Gameplay != null ? GameManager.Data.GetJobsPackIndex(GameManager.Gameplay.currentJob).ToString() : "-1"; }	
	}
	
	/// <summary>
	/// Falls back to the loaded scene name, so menu events report the menu scene instead of a job
	/// ID.
	/// </summary>
	private static string Stage {
		get { return GameManager.Gameplay != null ? GameManager.Gameplay.currentJob.ID : Application.loadedLevelName; }	
	}
	
	/// <summary>
	/// Event_option_1 to 6 are filled the same way for every event; callers only choose options 7
	/// and 8 and the two values, passing string.Empty for unused ones. Reads PlayerProfile.Current,
	/// so a current profile must exist at call time.
	/// </summary>
	private static string PrepareString(string eventCategory, string eventName, string eventOption7, string eventOption8, string eventValue1, string eventValue2) {
		Hashtable hash = new Hashtable();
		hash.Add("Game_ID", GAME_ID);
		hash.Add("Platform_ID", PlatformID);
		hash.Add("Event_option_1", UniqueID);
		hash.Add("Event_option_2", DeviceID);
		hash.Add("Event_option_3", PlayerProfile.Current.Experience.ToString());
		hash.Add("Event_option_4", PlayerProfile.Current.Level.ToString());
		hash.Add("Event_option_5", Package); 
		hash.Add("Event_option_6", Stage);
		hash.Add("Event_option_7", eventOption7);
		hash.Add("Event_option_8", eventOption8);
		hash.Add("Event_category", eventCategory);
		hash.Add("Event_name", eventName);
		hash.Add("Event_value_1", eventValue1);
		hash.Add("Event_value_2", eventValue2);
		return JSON.JsonEncode(hash);
	}
	
	private static void SendEvent(string eventCategory, string eventName, string eventOption7, string eventOption8, string eventValue1, string eventValue2) {
		// Three strings after the URL select the params overload of SendPostData, so the whole
		// JSON becomes the value of one "data" form field and is never split on '&' or '='.
		GameManager.SendPostData(URL, "data", PrepareString(eventCategory, eventName, eventOption7, eventOption8, eventValue1, eventValue2));
	}
	
	/// <summary>
	/// Held only in memory, so unique_Paying_User goes out once per run of the app rather than once
	/// per player.
	/// </summary>
	private static bool userHasBoughtSomething = false;
	
	private static void IAP(string itemName, string priceTier) 
	{
		// The item name and price tier go to options 7 and 8; the bridge then gets purchase_Made
		// with IAP set to the item.
		SendEvent("monetization", "purchase", itemName, priceTier, string.Empty, string.Empty);	
		
		if (!userHasBoughtSomething) {
			userHasBoughtSomething = true;
			SendFlurryData("unique_Paying_User");		
		}
		
		SendFlurryData("purchase_Made", "IAP", itemName);
	}

	/// <summary>
	/// Maps each purchase ID to its reported item name and price tier, e.g. Coins2 reports coins_45
	/// at tier_4. Unknown IDs are only logged and nothing is sent.
	/// </summary>
	public static void IAP(IAPID iapID)
	{
		switch (iapID) {
			case IAPID.Screws1:
				IAP("screws_1000", "tier_1");
				break;
				
			case IAPID.Screws2:
				IAP("screws_2200", "tier_2");
				break;
			
			case IAPID.Screws3:
				IAP("screws_4500", "tier_3");
				break;
				
			case IAPID.Screws4:
				IAP("screws_15000", "tier_6");
				break;
			
			case IAPID.Coins1:
				IAP("coins_15", "tier_2");
				break;
				
			case IAPID.Coins2:
				IAP("coins_45", "tier_4");
				break;
			
			case IAPID.Coins3:
				IAP("coins_100", "tier_8");
				break;
				
			case IAPID.Coins4:
				IAP("coins_150", "tier_10");
				break;
				
			default:
				Debug.Log("GameAnalytics.IAP: unknown IAPID: " + iapID);
				break;
		}
	}
	
	public static void Upgraded(int carNumber, CarProgress progress, int price) 
	{
		// Nitro is reported as a consumable with no car number or price. Every other step reports
		// "car_<number>_" plus the lowercased progress name, paid in screws.
		if (progress == CarProgress.Nitro) { 
			SendEvent("unlockable", "use_consumable", progress.ToString().ToLower(), string.Empty, string.Empty, string.Empty);
		} else {
			SendEvent("unlockable", "use_unlockables", "car_" + carNumber + "_" + progress.ToString().ToLower(), "screws", price.ToString(), string.Empty);
		}
		
	}
	
	public static void CarUnlocked(int carNumber, string priceType, int price) 
	{
		SendEvent("unlockable", "use_unlockables", "car_" + carNumber, priceType, price.ToString(), string.Empty);
	}
		
	public static void ItemUnlocked(int carNumber, CarPart carPart, int carPartNumber, string priceType, int price)
	{
		// Option 7 reads car_<car>_<lowercased part>_<part number>, e.g. car 1 with part number 3
		// gives "car_1_" + part + "_3"; priceType names the currency in option 8.
		SendEvent("unlockable", "use_unlockables", "car_" + carNumber + "_" + carPart.ToString().ToLower() + "_" + carPartNumber, priceType, price.ToString(), string.Empty);
	}
	
	public static void Success(int time, int starsCount) 
	{
		// Value 1 carries the time and value 2 the star count, both as decimal strings.
		SendEvent("gameplay", "finish_game", string.Empty, string.Empty, time.ToString(), starsCount.ToString());
	}
	
	public static void Fail(int time) 
	{
		SendEvent("gameplay", "fail_game", string.Empty, string.Empty, time.ToString(), string.Empty);
	}
	
	public static void HeartBeat()
	{
		// Gameplay versus menu is judged only by whether a GameplayManager can be found in the
		// scene.
		SendEvent("everywhere", "heart_beat", (GameManager.Gameplay != null) ? "gameplay" : "menu", string.Empty, string.Empty, string.Empty);
	}
		
	/// <summary>
	/// Preset names that map to string.Empty are not reported by MenuVisit.
	/// </summary>
	private static string GetMenuPosition(string presetName) {
		if (presetName == "mm_info")
			return "info";
		else if (presetName == "options")
			return "options";
		else if (presetName == "moregames")
			return "more_games";
		else if (presetName == "select_car")
			return "garage";
		else if (presetName == "repair_refill")
			return "car_upgrade";
		else if (presetName == "car_design")
			return "car_design";
		else
			return string.Empty;
	}
	
	private static string GetFlurryMenuPosition(string presetName)
	{
		if (presetName == "main_menu_pack")
			return "start";
		else if (presetName == "select_car")
			return "garage";
		else if (presetName == "moregames")
			return "more_games";
		else if (presetName == "iap")
			return "iap";
		else
			return string.Empty;
	}	
				
	/// <summary>
	/// The two lookups are independent. select_car reaches both channels, mm_info reaches only the
	/// server, main_menu_pack reaches only the bridge, and unmapped presets send nothing.
	/// </summary>
	public static void MenuVisit(string presetName) 
	{
		string tempString = GetMenuPosition(presetName); 
		if (tempString != string.Empty) 
			SendEvent("menu", "menu_visit", tempString, string.Empty, string.Empty, string.Empty);
		
		tempString = GetFlurryMenuPosition(presetName);
		if (tempString != string.Empty) 
			SendFlurryData("menu_Visit", "MenuPos", tempString);
	}
	
	/// <summary>
	/// levelName is not used; every call sends the same stage_Played event.
	/// </summary>
	public static void LevelStarted(string levelName) {
		SendFlurryData("stage_Played");
	}
	
	private static void SendFlurryData(string eventName, params string[] eventParams) {
		NativeCode.Instance.SendFlurryData(eventName, eventParams);
	}
	
	/// <summary>
	/// Event types not listed yield string.Empty, which is then sent as the event name.
	/// </summary>
	private static string GetEventName(NagAnalyticsEvent eventType) {
		switch (eventType)
		{
			case NagAnalyticsEvent.NotificationOpenApp:
				return "notification_open_app";
				
			case NagAnalyticsEvent.NagAddStartStream:
				return "nag_ad_start_stream";
				
			case NagAnalyticsEvent.NadAdStreamDone:
				return "nag_ad_stream_done";
				
			case NagAnalyticsEvent.NagAdShow:
				return "nag_ad_show";
				
			case NagAnalyticsEvent.NagAdClick:
				return "nag_ad_click";
				
			case NagAnalyticsEvent.NagAdClose:
				return "nag_ad_close";
				
			default:
				return string.Empty; 
		}
	}
	
	/// <summary>
	/// Skips PrepareString, so it needs no profile or job. It adds OS version, language ID and
	/// campaign instead, and reports the time under "value" with the project ID under "subtype1".
	/// </summary>
	public static void SendNagAnalytics(NagAnalyticsEvent eventType, string campaignID, int time) 
	{
		string eventName = GetEventName(eventType);
		string eventOptions = (eventType == NagAnalyticsEvent.NotificationOpenApp) ? "Notification" : "NagScreen";
		
		Hashtable hash = new Hashtable();
		hash.Add("Game_ID", "MOBILE_MARKETING");
		hash.Add("Platform_ID", PlatformID);
		hash.Add("Event_option_1", UniqueID);
		hash.Add("Event_option_2", DeviceID);
		hash.Add("Event_option_3", OSVersion);
		hash.Add("Event_option_4", Helpers.CurrentLanguageID);
		hash.Add("Event_option_5", campaignID);
		hash.Add("Event_option_6", eventOptions); // Campaign type: NagScreen/Notification
		hash.Add("Event_option_7", eventName);
		hash.Add("subtype1", NAG_PROJECT_ID);
		hash.Add("value", time.ToString());
		
		GameManager.SendPostData(URL, "data", JSON.JsonEncode(hash));
	}
}
