/*
 * Serializable pairs link a jobs pack index or an achievement type to a Game Center ID.
 * GameCenterUtils exposes static Game Center calls: PlatformEnabled is false, the public calls
 * return without effect, the ID lookups give -1, and the report callbacks only log.
 */
using UnityEngine;

/// <summary>
/// Serializable so Unity can store and edit these pairs as fields of other components.
/// </summary>
[System.Serializable]
public class GameCenterLeaderboard
{
	public int jobsPackIndex = 0;
	public string gameCenterID = string.Empty;
	
	public GameCenterLeaderboard(int jobsPackIndex, string gameCenterID) 
	{
		this.jobsPackIndex = jobsPackIndex;
		this.gameCenterID = gameCenterID;
	}
}

[System.Serializable]
public class GameCenterAchievement
{
	public AchievementType achievementType;
	public string gameCenterID = string.Empty;
	
	public GameCenterAchievement(AchievementType achievementType, string gameCenterID) 
	{
		this.achievementType = achievementType;
		this.gameCenterID = gameCenterID;
	}
}
 
public class GameCenterUtils
{
	/// <summary>
	/// Always false, so callers that check it skip Game Center work.
	/// </summary>
	public static bool PlatformEnabled { 
		get { return false; }
	}

	public static void ShowAchievementsUI()	{
	}
	
	public static void ShowLeaderboardsUI()	{
	}

	public static void Authenticate() {	
	}
	
	public static void AuthenticationCompleted(bool success)
	{
	}
	
	/// <summary>
	/// Returns -1 for every pack index.
	/// </summary>
	private static int GetLeaderboardID(int jobsPackIndex) {
		return -1;
	}
				
	public static void PostScore(int jobsPackIndex, int score)
	{
	}
	
	private static void ScoreReported(bool success)
    {
    	if (success) {
	        Debug.Log("score reported successfully");
		} else {
			Debug.Log("score report fail");
		}
    }
	
	private static void AchievementsLoaded(UnityEngine.SocialPlatforms.IAchievement[] achievements)
	{
	}
			
	/// <summary>
	/// Returns -1 for every achievement type.
	/// </summary>
	private static int GetAchievementID(AchievementType achievemementType) {
		return -1;
	}
	
	public static void PostAchievement(AchievementType id, int progress)
	{	
	}
		
	private static void AchievementReported(bool success) {
		if (success) {
			Debug.Log("achievement reported successfully");
		} else {
			Debug.Log("achievement report fail");
		}
	}
	
	public static void ResetAchievements() {
	}
	
	/// <summary>
	/// Logs the flag, which prints as True or False.
	/// </summary>
	static void AchievementsResetCompleted(bool success) {
		Debug.Log("achievements reset: " + success);
	}
}
