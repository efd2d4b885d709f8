/*
 * Tracks one run's score, screws, collectables, trick counts and elapsed time. Time is measured
 * against GameManager.GameTime, so paused periods are left out unless time is kept running during
 * pause. Gameplay code calls Init or GameplayStarted at the start and feeds pickups and tricks
 * during play. GameplayFinished adds the completion and time bonuses at the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStats
{
	public const int collectablesPerLevel = 3;

	private int score = 0;
	
	private float gameplayStartTime = 0.0f;
	private int gameplayTime = 0;
	private bool gameplayStarted = false;
	
	private int screws = 0;
	private int collectables = 0;
	
	private Dictionary<TrickType, int> tricksCount = new Dictionary<TrickType, int>();
	
	/// <summary>
	/// Resets score and pickups; trick counts, gameplayStarted and the last gameplayTime are left
	/// as they are.
	/// </summary>
	public void Init()
	{
		score = 0;	
		gameplayStartTime = GameManager.GameTime;
		screws = 0;
		collectables = 0;
	}
	
	public int Score
	{
		get { return score; }
	}
	
	public void GameplayStarted()
	{
		gameplayStartTime = GameManager.GameTime;
		gameplayStarted = true;
	}
	
	public void GameplayFinished(bool success, Job currentJob)
	{
		gameplayStarted = false;
		// Truncated to whole seconds, and returned by CurrentGameplayTime from now on, since
		// gameplayStarted is false.
		gameplayTime = (int)(GameManager.GameTime - gameplayStartTime);
		
		if (success) {
			if (currentJob.AreConditionsFulfilled(this)) {
				score += GameManager.Data.expLevelCompleted;
			}
			if (currentJob.type != JobType.Race) {
				// Example: with Time2Stars 60, a finish in 45 and expTimeLeft 10 adds (60 - 45) *
				// 10 = 150; finishing in 60 or more adds a flat 10. Race jobs get no time bonus.
				if (gameplayTime < currentJob.Time2Stars) {
					score += (currentJob.Time2Stars - gameplayTime) * GameManager.Data.expTimeLeft;
				} else {
					score += GameManager.Data.expTimeLeft;
				}
			}
		}
	}
	
	/// <summary>
	/// Resumes live timing without moving the start time; ResetGameplayTime moves the start time
	/// without changing the flag.
	/// </summary>
	public void RestartGameplay()
	{
		gameplayStarted = true;
	}
	
	public void ResetGameplayTime()
	{
		gameplayStartTime = GameManager.GameTime;
	}
	
	public int CurrentGameplayTime
	{
		get
		{
			if (gameplayStarted) {
				return (int)(GameManager.GameTime - gameplayStartTime);
			} else {
				return gameplayTime;
			}
		}
	}
	
	public static string TimeString(int time)
	{
		// int.MaxValue is shown as --:-- instead of being formatted.
		if (time == int.MaxValue) return "--:--";
		
		string timeString = string.Empty;
				
		// Example: 3725 gives 5 seconds, 2 minutes and 1 hour, formatted as 1:02:05; 65 gives
		// 01:05. Hours appear only when above zero and are never padded.
		int secs = time % 60;
		int mins = (time / 60) % 60;
		int hours = time / 60 / 60;
		 		
		if (secs < 10) {
			timeString = "0" + secs;
		} else {
			timeString = secs.ToString();
		}
		
		if (mins < 10) {
			timeString = "0" + mins + ":" + timeString;
		} else {
			timeString = mins + ":" + timeString;
		}
		
		if (hours > 0) {
			timeString = hours + ":" + timeString;
		}
		
		return timeString;
	}
	
	/// <summary>
	/// Checks whether an item is collected and updates number_of_items and score.
	/// </summary>
	/// <param name='item'>
	/// Item gameobject that was collected.
	/// </param>
	public void ItemCollected(GetItem item, Job currentJob) 
	{
		// A collectable counts only when its type matches the job's; other item types add nothing.
		// Each screw is also added to the profile and saved at once.
		if (item.itemType == ItemType.Collectable && item.collectableType == currentJob.collectableType) {
			collectables++;
			score += GameManager.Data.expCollectables;
		} else if (item.itemType == ItemType.Screw) {
			PlayerProfile.Current.Screws++;
			PlayerProfile.Current.SaveScrews();
			screws++;
			score += GameManager.Data.expScrews;
		}
	}
	
	public int Screws
	{
		get { return screws; }
	}
	
	public int Collectables
	{
		get { return collectables; }
	}
	
	public static bool GivePoints(TrickType trickType)
	{
		// Only these five trick types earn score; AddTrickCount still counts every type.
		return (trickType == TrickType.Air || trickType == TrickType.FrontFlip || trickType == TrickType.BackFlip || trickType == TrickType.WheelyFront || trickType == TrickType.WheelyBack);
	}
	
	public void AddTrickCount(TrickType trickType, int count)
	{
		if (!tricksCount.ContainsKey(trickType)) {
			tricksCount[trickType] = count;
		} else {
			tricksCount[trickType] = tricksCount[trickType] + count;
		}
		
		if (GivePoints(trickType)) {
			// Example: count 2 with expTricks 5 adds 10.
			score += count * GameManager.Data.expTricks;
		}
	}
	
	public int GetTricksCount(TrickType trickType)	
	{
		// Trick types never added report 0.
		if (!tricksCount.ContainsKey(trickType)) return 0;
		return tricksCount[trickType];
	}
}
