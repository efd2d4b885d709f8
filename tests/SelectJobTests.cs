/*
 * Drives the menu_select_level scene with Session scripts of waits, presses, keys and show dumps,
 * then checks single items of the dumps, the logged sounds and level loads, and the saved profile.
 * Each test changes PlayerProfile.Current right after opening the session and before any wait.
 * Later steps in a test build on the screens the earlier steps left open.
 */
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// The level menu_select_level (packs, jobs, starting a job, the garage button, the toolbar and
/// the store).
/// </summary>
public class SelectJobTests
{
	const string Level = "menu_select_level";

	/// <summary>
	/// Read anew on each use from the game data's first pack.
	/// </summary>
	static Job[] FirstPack
	{
		get { return GameManager.Data.jobsPacks[0].Jobs; }
	}

	[Fact]
	public void PacksShowTheProfilesStarsAndScoreAndALockedPackDoesNotOpen()
	{
		using (Session s = new Session(Level))
		{
			// 2 stars: one short of the second pack.
			PlayerProfile.Current.Jobs.FinishJob(FirstPack[0], true, FirstPack[0].time2Stars, 80);

			string packs = s.Run("wait 2", "show");
			// Pressing the icon of the pack whose lock item shows plays the refusal sound, and the
			// pack list stays.
			string locked = s.Run("press m_pack_icon_011", "wait 1", "show");

			Assert.EndsWith("\"Country Roads\"", Item(packs, "m_pack01_name0"));
			Assert.EndsWith("\"2\"", Item(packs, "m_pack01_stars0"));
			Assert.EndsWith("\"Score : 80\"", Item(packs, "m_pack01_totalscore0"));
			Assert.Equal("", Item(packs, "m_pack01_lock0"));
			Assert.NotEqual("", Item(packs, "m_pack01_lock1"));
			// The second pack asks for 3 stars against the 2 the profile holds.
			Assert.EndsWith("\"Required\"", Item(packs, "m_pack01_stars1"));
			Assert.EndsWith("\"3\"", Item(packs, "m_pack01_starsX1"));
			Assert.Contains("play gui_no", locked);
			Assert.Contains("preset main_menu_pack", locked);
			Assert.DoesNotContain("preset main_menu_stages", locked);
		}
	}

	[Fact]
	public void APackListsItsJobsAndBackGoesToThePacksThenToTheMainMenu()
	{
		using (Session s = new Session(Level))
		{
			// The first at its 3-star time, which earns 3 stars as on the results screen.
			PlayerProfile.Current.Jobs.FinishJob(FirstPack[0], true, FirstPack[0].Time3Stars, 100);
			// Finished at 50 s, the second job gets the 2-star icon checked below.
			PlayerProfile.Current.Jobs.FinishJob(FirstPack[1], true, 50, 100);

			string jobs = s.Run("wait 2", "press m_pack_icon_010", "wait 1", "show");
			string first = s.Run("press mm_stage_stage_bg0", "wait 1", "show");
			// Escape leaves the job list for the packs; the toolbar back then loads main_menu.
			string back = s.Run("key escape", "wait 1", "show");
			string menu = s.Run("press toolbar_back", "wait 2");

			Assert.EndsWith("sprite mm_stage_jicon_timetrial", Item(jobs, "mm_stage_stage_job0"));
			Assert.EndsWith("sprite mm_stage_jicon_collect_bird", Item(jobs, "mm_stage_stage_job1"));
			Assert.EndsWith("sprite mm_stage_bt_star3", Item(jobs, "mm_stage_stage_star0"));
			Assert.EndsWith("sprite mm_stage_bt_star2", Item(jobs, "mm_stage_stage_star1"));
			// The third job is open but unplayed; the fourth is still locked.
			Assert.EndsWith("sprite mm_stage_bt_star0", Item(jobs, "mm_stage_stage_star2"));
			Assert.EndsWith("sprite mm_stage_lock", Item(jobs, "mm_stage_stage_star3"));
			// The first unfinished job is selected and open.
			Assert.EndsWith("\"Hills\"", Item(jobs, "mm_stage_StageName"));
			Assert.EndsWith("\"Not played yet\"", Item(jobs, "mm_stage_fastestTimeInfo"));
			Assert.NotEqual("", Item(jobs, "mm_stage_play"));

			Assert.EndsWith("\"Best time\"", Item(first, "mm_stage_fastestTimeInfo"));
			// The best time is the Time3Stars the first job was finished with, which is why it
			// equals the 3-star threshold.
			Assert.EndsWith("\"00:20\"", Item(first, "mm_stage_fastestTime"));
			Assert.EndsWith("\"00:20\"", Item(first, "mm_stage_getStarInfo3"));
			Assert.EndsWith("\"00:30\"", Item(first, "mm_stage_getStarInfo2"));

			Assert.Contains("preset main_menu_pack", back);
			Assert.Contains("LoadLevel: main_menu", menu);
		}
	}

	[Fact]
	public void TheRatePromptAsksAgainTwoLevelsAfterLaterAndNeverAfterRateNow()
	{
		using (Session s = new Session(Level))
		{
			PlayerProfile.Current.Level = 3;

			string later = s.Run("wait 2", "press m_pack_icon_010", "wait 1", "show", "press dialog_no", "wait 1", "show");
			Assert.EndsWith("\"Rate the game\"", Item(later, "info_title1"));
			Assert.Contains("preset main_menu_stages", later);
			// Later moves the next ask two levels on: 3 + 2 = 5.
			Assert.Equal(5, PlayerProfile.Current.NextRateGame);

			// At level 5 the prompt is due again, so opening the pack shows it.
			PlayerProfile.Current.Level = 5;
			string now = s.Run("key escape", "wait 1", "press m_pack_icon_010", "wait 1", "press dialog_yes", "wait 1");
			Assert.Contains("Application.OpenURL", now);
			// Rate now opens a URL and leaves −1, the same value the next test sets to keep the
			// prompt away.
			Assert.Equal(-1, PlayerProfile.Current.NextRateGame);
		}
	}

	[Fact]
	public void StartingAJobNotesNitroOnceThenOffersTheGarageWhenOutOfNitro()
	{
		using (Session s = new Session(Level))
		{
			PlayerProfile.Current.Level = 3;
			// −1 keeps the rate prompt, which is due at level 3 as the previous test shows, from
			// coming before the nitro dialogs.
			PlayerProfile.Current.NextRateGame = -1;
			PlayerProfile.Current.CarSetup[CarProgress.Nitro] = 0;
			// With the first job done, the job list selects the second.
			PlayerProfile.Current.Jobs.FinishJob(FirstPack[0], true, 15, 100);
			Job second = FirstPack[1];

			// The first start shows the Nitro note; OK saves the job's index and loads the loading
			// screen, then the job's level.
			string note = s.Run("wait 2", "press m_pack_icon_010", "wait 1", "press mm_stage_play", "wait 1", "show", "press dialog_ok", "wait 2");
			Assert.EndsWith("\"Nitro\"", Item(note, "info_title1"));
			Assert.Equal(second.index, PlayerPrefs.GetInt("DP_1_CurrentJob"));
			Assert.Contains("LoadLevel: loading_screen", note);
			Assert.Contains("LoadLevel: " + second.levelName, note);

			// Back in the menu: Yes goes to the garage's upgrades.
			Application.LoadLevel(Level);
			string yes = s.Run("wait 2", "press m_pack_icon_010", "wait 1", "press mm_stage_play", "wait 1", "show", "press dialog_yes", "wait 3", "show");
			// The note does not come back: with the tank still empty, this start asks Out of
			// nitro.
			Assert.EndsWith("\"Out of nitro\"", Item(yes, "info_title1"));
			Assert.Contains("LoadLevel: menu_garaz", yes);
			Assert.Contains("preset repair_refill", yes);

			// No starts the job; the menu reopens on the remembered job.
			Application.LoadLevel(Level);
			// No pack press here: the job list is already open.
			string no = s.Run("wait 2", "press mm_stage_play", "wait 1", "press dialog_no", "wait 2");
			Assert.Contains("LoadLevel: loading_screen", no);
			Assert.Contains("LoadLevel: " + second.levelName, no);
		}
	}

	[Fact]
	public void TheGarageButtonRemembersThePackAndJob()
	{
		using (Session s = new Session(Level))
		{
			string garage = s.Run("wait 2", "press m_pack_icon_010", "wait 1", "press mm_stage_stage_bg2", "wait 1", "press mm_stage_garage", "wait 3", "show");
			Assert.Contains("LoadLevel: menu_garaz", garage);
			// The garage button opens the garage on car selection.
			Assert.Contains("preset select_car", garage);

			string back = s.Run("press toolbar_back", "wait 3", "show");
			Assert.Contains("LoadLevel: menu_select_level", back);
			// Back from the garage lands on the job list rather than the packs, with the kept
			// job's stage name.
			Assert.EndsWith("\"Hills\"", Item(back, "mm_stage_StageName"));
		}
	}

	[Fact]
	public void TheToolbarShowsTheProfile()
	{
		using (Session s = new Session(Level))
		{
			PlayerProfile.Current.Screws = 56;
			PlayerProfile.Current.Cash = 1234;
			PlayerProfile.Current.Experience = 1500;

			string output = s.Run("wait 2", "show");

			Assert.EndsWith("\"56\"", Item(output, "toolbar_info_screws"));
			Assert.EndsWith("\"1234\"", Item(output, "toolbar_info_coins"));
			// 1500 XP shows as level 2, though Level itself is not set in this test.
			Assert.EndsWith("\"2\"", Item(output, "toolbar_level_cnt"));
			Assert.EndsWith("\"1500 XP\"", Item(output, "toolbar_level_xp"));
		}
	}

	[Fact]
	public void TheStoreAsksOnceShowsPricesBuysNothingAndClosesOnBackAndEscape()
	{
		using (Session s = new Session(Level))
		{
			string ask = s.Run("wait 2", "press toolbar_iap", "wait 1", "show");
			// The buy is logged as unpaid, so the toolbar and the profile both keep 0 coins.
			string store = s.Run("press dialog_yes", "wait 1", "show", "press iap_coins_buy1", "wait 1", "show");
			string back = s.Run("press toolbar_back", "wait 1", "show");
			string again = s.Run("press toolbar_iap", "wait 1", "show");
			string escape = s.Run("key escape", "wait 2", "show");

			Assert.EndsWith("\"Store\"", Item(ask, "info_title1"));
			Assert.EndsWith("\"$0.99\"", Item(store, "iap_coins_price1"));
			Assert.EndsWith("\"500\"", Item(store, "iap_coins_count1"));
			Assert.Contains("Store: buy Coins1, unpaid", store);
			Assert.EndsWith("\"0\"", Item(store, "toolbar_info_coins"));
			Assert.Equal(0, PlayerProfile.Current.Cash);
			// Back in the store returns to the pack list.
			Assert.DoesNotContain("preset iap", back);
			Assert.Contains("preset main_menu_pack", back);
			// The prices are known now: no question the second time.
			Assert.DoesNotContain("info_title1", again);
			Assert.Contains("preset iap", again);
			// Escape closes only the store.
			Assert.DoesNotContain("preset iap", escape);
			Assert.Contains("preset main_menu_pack", escape);
			Assert.DoesNotContain("LoadLevel: main_menu", escape);
		}
	}
}
