using UnityEngine;

/// <summary>
/// When to ask the player to rate the game. PlayerProfile.NextRateGame holds the player level from
/// which the question is asked: 0 (a new or reset profile) means FIRST_LEVEL, and NEVER means the
/// player chose to rate. Rating later asks again LATER_LEVELS levels above the current one.
/// </summary>
public static class RateGame
{
	private const int FIRST_LEVEL = 3;
	private const int LATER_LEVELS = 2;
	private const int NEVER = -1;
	private const string RATE_URL = "http://store.example/rate";
	
	public static bool ShowRateGame
	{
		get
		{
			int nextLevel = PlayerProfile.Current.NextRateGame;
			if (nextLevel == NEVER)
				return false;
			if (nextLevel == 0)
				nextLevel = FIRST_LEVEL;
			return PlayerProfile.Current.Level >= nextLevel;
		}
	}
	
	/// <summary>
	/// Stops asking; openStore also opens the store page.
	/// </summary>
	public static void RateNow(bool openStore)
	{
		PlayerProfile.Current.NextRateGame = NEVER;
		if (openStore)
			Application.OpenURL(RATE_URL);
	}
	
	public static void RateLater()
	{
		PlayerProfile.Current.NextRateGame = PlayerProfile.Current.Level + LATER_LEVELS;
	}
}
