using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The results screen (level stats), reached as a finished job reaches it: a GameStats filled
/// through its own calls while the main menu runs, then GUIStats.Show.
/// </summary>
public class StatsTests
{
	// level_quarry: a Trick job (2 x Air), 3 stars up to 45 s, 2 stars up to 70 s.
	const int Quarry = 3;

	static GameStats FinishJob(Session s, Job job, string seconds, int airTricks)
	{
		s.Run("wait 1");
		GameStats stats = new GameStats();
		stats.GameplayStarted();
		stats.AddTrickCount(TrickType.Air, airTricks);
		s.Run("wait " + seconds);
		stats.GameplayFinished(true, job);
		GUIStats.Show(job.levelName, "menu_select_level", stats, job);
		// The menu's fade, then the load.
		s.Run("wait 1.1");
		return stats;
	}

	static Job DataJob(int index)
	{
		return GameManager.Data.SortedJobs[index].Clone();
	}

	[Fact]
	public void EachRewardIconCountsItsXPAndASkipGivesTheRest()
	{
		using (Session s = new Session("main_menu"))
		{
			GameStats stats = FinishJob(s, DataJob(Quarry), "3", 2);
			// The job done, the air tricks, the time left.
			string shown = s.Run("wait 2.3", "show");
			Assert.Contains("stats_2 (", shown);
			Assert.DoesNotContain("stats_3 (", shown);
			Assert.Equal(50, PlayerProfile.Current.Experience);

			s.Run("press stats_bt_next", "wait 0.1");
			Assert.Equal(stats.Score, PlayerProfile.Current.Experience);
		}
	}

	[Fact]
	public void CrossingALevelCreditsItsRewardShowsItsUnlocksAndTheScrollGoesOn()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1");
			PlayerProfile profile = PlayerProfile.Current;
			profile.Experience = 960;
			FinishJob(s, DataJob(Quarry), "3", 2);

			string shown = s.Run("wait 2.8", "show");
			Assert.Contains("lu_info (100, 88, 280, 22) \"You reached level 2!\"", shown);
			Assert.Contains("lu_info_getcoins (166, 204, 60, 16) \"200\"", shown);
			Assert.Contains("lu_info_getscrews (286, 204, 60, 16) \"20\"", shown);
			Assert.DoesNotContain("stats_bt_next (", shown);
			Assert.Equal(200, profile.Cash);
			Assert.Equal(20, profile.Screws);
			Assert.True(profile.NewItemsUnlocked);

			// Car 2 opens at level 2 (its icon from the preset cars).
			GUILevelUp levelUp = (GUILevelUp)Object.FindObjectOfType(typeof(GUILevelUp));
			List<string> unlocked = new List<string>();
			for (int i = 1; i <= 3; i++)
			{
				IGUIImage slot = levelUp.GetPreset("levelup").GetImage("lu_item_unlocked" + i);
				if (slot.FullyEnabled)
				{
					unlocked.Add(slot.Sprite.ID);
				}
			}
			Assert.Contains("car02", unlocked);

			string after = s.Run("press lu_bt", "wait 1.5", "show");
			Assert.DoesNotContain("preset levelup", after);
			Assert.Contains("stats_bt_next (400, 4, 72, 30) button", after);
			Assert.True(profile.Experience > 1010);
		}
	}

	[Fact]
	public void EachWayOnLoadsItsLevelWithWhatItNeedsSet()
	{
		string[][] ways =
		{
			new[] { "stats_bt_replay", "loading_screen" },
			new[] { "stats_bt_next_level", "menu_select_level" },
			new[] { "stats_bt_garage", "menu_garaz" },
			new[] { "stats_goto_garage_bg", "menu_garaz" }
		};
		foreach (string[] way in ways)
		{
			using (Session s = new Session("main_menu"))
			{
				s.Run("wait 1");
				// The nitro hint shows only with an empty tank.
				PlayerProfile.Current.CarSetup[CarProgress.Nitro] = 0;
				FinishJob(s, DataJob(Quarry), "3", 2);
				s.Run("wait 1", "press stats_bt_next", "wait 5", "press " + way[0], "wait 0.1");

				// The ways on but the replay open the job list on the next job, the garage at its screen.
				if (way[0] != "stats_bt_replay")
				{
					Assert.Equal(0, GUISelectJob.selectedJobsPackIndex);
					Assert.Equal(Quarry + 1, GUISelectJob.selectedJobIndex);
				}
				// The replay goes through the loading screen, which is handed the job's level.
				string loaded = s.Run("wait 1", "wait 2", "show");
				Assert.Contains("Application.LoadLevel: " + way[1], loaded);
				if (way[0] == "stats_bt_replay")
				{
					Assert.Equal("level_quarry", LoadingScreen.nextLevelName);
				}
				if (way[1] == "menu_garaz")
				{
					Assert.Contains("preset " + (way[0] == "stats_bt_garage" ? "car_design" : "repair_refill"), loaded);
				}
			}
		}
	}

	[Fact]
	public void OpenedWithNoFinishedJobItShowsTheTestJobAndGoesOn()
	{
		using (Session s = new Session("stats"))
		{
			string shown = s.Run("wait 15", "show");
			Assert.Contains("stats_6 (", shown);
			Assert.Contains("\"Test job completed\"", shown);
			Assert.Contains("\"3 stars\"", shown);
			Assert.Contains("preset stats_menu", shown);
			Assert.Equal(401, PlayerProfile.Current.Experience);

			Assert.Contains("Application.LoadLevel: main_menu (2)", s.Run("press stats_bt_next_level", "wait 1.5"));
		}
	}
}
