/*
 * Each test opens the garage or the main menu in a Session, sets profile fields directly where a
 * case needs them, and presses shop buttons by id. It then checks show's output, prefs saved under
 * profile 1's DP_1_ prefix, and profile or scene state. Shop and Profile look the shop and the
 * current profile up anew on each use.
 */
using System.Collections.Generic;
using PlayerHost;
using UnityEngine;
using Xunit;

/// <summary>
/// The garage (menu_garaz) and the main menu's trucks. Profile 1 starts at level 1 with car 1;
/// car 2 (level 2, 1000 coins or 400 screws) and car 9 (level 4, 3000 coins or 1200 screws) are locked.
/// </summary>
public class GarageTests
{
	static GUIShop Shop
	{
		get { return (GUIShop)Object.FindObjectOfType(typeof(GUIShop)); }
	}

	static PlayerProfile Profile
	{
		get { return PlayerProfile.Current; }
	}

	[Fact]
	public void BrowsingWrapsBothWaysAndShowsEachCarsBarsPriceLockAndLevel()
	{
		using (Session s = new Session("menu_garaz"))
		{
			s.Run("wait 2");
			GUIPreset selectCar = Shop.GetPreset("select_car");

			// Scrolling left from car 1 wraps round to car 9, which shows its 3000 coin price but
			// neither a screw price nor the design button.
			string car9 = s.Run("press selectcar_scroll_left", "wait 1", "show");
			Assert.Contains("The champion", car9);
			Assert.Equal(new float[] { 1f, 0.8f, 0.8f }, Bars(selectCar));
			Assert.Contains("\"3000\"", car9);
			Assert.Contains("selectcar_levelicon_lvl (205, 262, 80, 16) \"4\"", car9);
			Assert.DoesNotContain("selectcar_screwbg", car9);
			Assert.DoesNotContain("selectcar_design_bt", car9);

			// Scrolling right from car 9 wraps back to car 1, the profile's own car.
			string car1 = s.Run("press selectcar_scroll_right", "wait 1", "show");
			Assert.Contains("A sturdy little truck", car1);
			Assert.Equal(new float[] { 0.4f, 0.4f, 0.4f }, Bars(selectCar));
			Assert.Contains("\"Your car\"", car1);
			Assert.DoesNotContain("selectcar_coinbg", car1);
		}
	}

	static float[] Bars(GUIPreset selectCar)
	{
		return new float[]
		{
			selectCar.GetProgressBar("progress_speed").Progress,
			selectCar.GetProgressBar("progress_acceleration").Progress,
			selectCar.GetProgressBar("progress_handling").Progress
		};
	}

	[Fact]
	public void TakingAnUnlockedCarMakesItTheSavedCurrentCar()
	{
		using (Session s = new Session("menu_garaz"))
		{
			// Car 2 is unlocked directly, so its page offers the available button instead of a
			// price, and pressing it takes the car.
			Profile.Lock(LockID.Car2, false);
			s.Run("wait 2", "press selectcar_scroll_right", "wait 1");

			string taken = s.Run("press selectcar_available", "wait 1", "show", "prefs");

			Assert.Contains("\"Your car\"", taken);
			Assert.Contains("DP_1_CurrentCar = 2", taken);
		}
	}

	[Fact]
	public void UnlockingPaysAndSavesWhenEnoughElseItsDialogYesOpensTheStore()
	{
		using (Session s = new Session("menu_garaz"))
		{
			// Level 4 opens both locked cars to buying, and 1000 coins is car 2's exact price, so
			// paying leaves 0.
			Profile.Level = 4;
			Profile.Cash = 1000;
			s.Run("wait 2", "press selectcar_scroll_right", "wait 1");

			string paid = s.Run("press selectcar_coinbg", "wait 1", "show", "prefs");
			Assert.Contains("selectcar_available", paid);
			Assert.Contains("DP_1_Cash = 0", paid);
			Assert.Contains("DP_1_LOCK_Car2 = 1", paid);

			// No screws are set, so car 9's 1200 screw price opens the not-enough dialog. Its yes
			// opens the store and leaves the car locked.
			string shortOfScrews = s.Run("press selectcar_scroll_right", "wait 1", "press selectcar_screwbg", "wait 1", "show");
			Assert.Contains("\"Not enough screws\"", shortOfScrews);
			Assert.Contains("info_title1 (80, 56, 320, 22) \"Store\"", s.Run("press dialog_yes", "wait 1", "show"));
			Assert.True(GUIIAPShop.IsActive);
			Assert.True(Profile.IsLocked(LockID.Car9));
		}
	}

	[Fact]
	public void UpgradesCostScrewsStepByStepUpToFiveAndNitroIsRefilledAtItsPrice()
	{
		using (Session s = new Session("menu_garaz"))
		{
			// Worked through: upgrading acceleration from 4 to the cap of 5 leaves 60 of 560
			// screws, so it costs 500. The nitro refill from 4 to 10 then takes the last 60.
			Profile.Screws = 560;
			Profile.CarSetup[CarProgress.Acceleration] = 4;
			Profile.CarSetup[CarProgress.Nitro] = 4;
			s.Run("wait 2", "press selectcar_refill_bt", "wait 1");

			string upgraded = s.Run("press repair_body_bt", "wait 1", "show", "prefs");
			Assert.Contains("repair_body_cost (290, 60, 60, 16) \"100%\"", upgraded);
			Assert.Contains("DP_1_Car_1_Acceleration = 5", upgraded);
			Assert.Contains("DP_1_Screws = 60", upgraded);
			// At 5 the same button only plays the refusal sound.
			Assert.Contains("play gui_no", s.Run("press repair_body_bt", "wait 1"));

			string refilled = s.Run("press repair_petrol_bt", "wait 1", "prefs");
			Assert.Contains("DP_1_Car_1_Nitro = 10", refilled);
			Assert.Contains("DP_1_Screws = 0", refilled);

			// With no screws left, the engine upgrade opens the dialog and speed stays 0.
			Assert.Contains("\"Not enough screws\"", s.Run("press repair_engine_bt", "wait 1", "show"));
			Assert.Equal(0, Profile.CarSetup[CarProgress.Speed]);
		}
	}

	[Fact]
	public void TheFullUpgradeChangesNothingUnpaidAndMaxesTheCarWhenPaid()
	{
		using (Session s = new Session("menu_garaz"))
		{
			GUIShop.ShowUpgrades(string.Empty);
			s.Run("wait 2");

			// An unpaid store purchase leaves the car's setup unchanged.
			Assert.Contains("Store: buy FullUpgrade1, unpaid", s.Run("press repair_full_bt", "wait 1"));
			Assert.False(Profile.CarSetup.IsFullyUpgraded);

			// testPaid makes the store report the purchase as paid, which maxes the car.
			InAppPurchase.testPaid = true;
			Assert.Contains("DP_1_Car_1_Speed = 5", s.Run("press repair_full_bt", "wait 1", "prefs"));
			Assert.True(Profile.CarSetup.IsFullyUpgraded);
		}
	}

	[Fact]
	public void DesignTabsListTheCarsPartsWhichAreBoughtEquippedOrLockedByLevel()
	{
		using (Session s = new Session("menu_garaz"))
		{
			// The one screw part bought spends all 40 screws and the one coin part spends all 120
			// coins, so both balances end at 0.
			Profile.Cash = 120;
			Profile.Screws = 40;
			GUIShop.ShowGarage(string.Empty);
			s.Run("wait 2");
			IGUIScrollBox rows = Shop.GetPreset("car_design").GetScrollBox("rect_cardesign_stuff_repo");

			// Paint: three parts; the second opens to screws at level 2, the third at level 4.
			Assert.Equal(new[] { "cardesign_equipped0", "cardesign_bt_coin1", "cardesign_level_icon1", "cardesign_bt_coin2", "cardesign_level_icon2" }, Buttons(rows));
			Profile.Level = 2;
			// Switching to the third tab and back rebuilds the rows with the new level, so the
			// second part's screw button appears.
			s.Run("press cardesign_tab_notactive3", "press cardesign_tab_notactive1", "wait 1");
			Assert.Contains("cardesign_bt_screw1", Buttons(rows));
			s.Run("press cardesign_bt_screw1", "wait 1");
			Assert.Equal(0, Profile.Screws);

			s.Run("press cardesign_tab_notactive3", "wait 1");
			Assert.Equal(new[] { "cardesign_equipped0", "cardesign_bt_coin1", "cardesign_bt_screw1" }, Buttons(rows));
			s.Run("press cardesign_bt_coin1", "wait 1");
			Assert.Equal(new[] { "cardesign_equipped0", "cardesign_equip1" }, Buttons(rows));

			string equipped = s.Run("press cardesign_equip1", "wait 1", "prefs");
			Assert.Equal(new[] { "cardesign_equip0", "cardesign_equipped1" }, Buttons(rows));
			Assert.Contains("DP_1_Car_1_Front = 1", equipped);
			Assert.Contains("DP_1_Car_1_Material_1 = 1", equipped);
			Assert.Contains("DP_1_Cash = 0", equipped);
			// Equipping also attaches the part's model under the car's front part.
			Assert.NotNull(GameManager.Car[CarPart.Front].transform.Find("front1(Clone)"));
		}
	}

	/// <summary>
	/// Lists, in row order, the ids of fully enabled items that are buy buttons, equip states or
	/// level icons, skipping the other items of each row.
	/// </summary>
	static List<string> Buttons(IGUIScrollBox rows)
	{
		List<string> shown = new List<string>();
		for (int i = 0; i < rows.ItemsCount; i++)
		{
			IGUIItem item = rows.GetItem(i);
			if (item.FullyEnabled && (item.ID.Contains("_bt_") || item.ID.Contains("equip") || item.ID.Contains("level_icon")))
			{
				shown.Add(item.ID);
			}
		}
		return shown;
	}

	[Fact]
	public void BackLeavesForTheLevelTheGarageWasOpenedForAndEachEntryOpensItsScreen()
	{
		using (Session s = new Session("menu_garaz"))
		{
			// Opened for a level, back goes from the repair screen to the car list, then leaves
			// for that level.
			GUIShop.ShowUpgrades("menu_select_level");
			Assert.Contains("preset repair_refill", s.Run("wait 2", "show"));
			Assert.Contains("preset select_car", s.Run("press toolbar_back", "wait 1", "show"));
			Assert.Contains("menu_select_level", s.Run("press toolbar_back", "wait 2"));
		}
		// ShowMain and ShowGarage are the garage buttons of the job list and of the results (their tests).
		string plain = Session.Play("menu_garaz", "wait 2", "press toolbar_back", "wait 2");
		// Opened with no level, back leaves the garage for the main menu.
		Assert.Contains("main_menu", plain);
	}

	[Fact]
	public void TheMenuTrucksAreBuiltFromTheCarPrefabsAndSetGoingOneAfterAnother()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 4");
			MenuTrucks trucks = (MenuTrucks)Object.FindObjectOfType(typeof(MenuTrucks));
			List<ZombieOne> parked = new List<ZombieOne>();
			ZombieOne going = null;
			foreach (ZombieOne truck in Object.FindObjectsOfType(typeof(ZombieOne)))
			{
				// Of the trucks standing at the spawn point, kinematic ones count as parked and
				// the other one as going.
				if (truck.transform.position == trucks.spawnPoint.position)
				{
					Assert.NotNull(truck[CarPart.Middle]);
					if (truck.rigidbody.isKinematic)
					{
						parked.Add(truck);
					}
					else
					{
						going = truck;
					}
				}
			}
			Assert.Equal(2, parked.Count);
			Assert.True(going[CarPart.Wheels].transform.constantForce.relativeTorque.x > 0f);

			// At the end of the road it is parked again and the next one leaves.
			going.transform.position = trucks.transform.position;
			s.Run("wait 4");
			Assert.Equal(trucks.spawnPoint.position, going.transform.position);
			Assert.True(going.rigidbody.isKinematic);
			Assert.Single(parked, truck => !truck.rigidbody.isKinematic);
		}
	}
}
