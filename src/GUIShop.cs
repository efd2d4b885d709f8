/*
 * Runs the shop scene through four presets: toolbar, car selection, repair and refill, and car
 * design. A static Show* call made before the scene loads picks the first preset, and Start
 * consumes it. Button presses go to CustomButtonAction, which routes them to purchase, upgrade and
 * part-selection handlers. Each purchase handler checks the balance, updates and saves
 * PlayerProfile, then refreshes the preset scripts and the toolbar. When funds are short, the UI
 * is hidden and a decision dialog opens, whose callback leads to the IAP shop or restores the UI.
 * Quit loads nextLevelName, or main_menu when it is empty.
 */
using UnityEngine;

using System;

public class GUIShop : GUIPresetManager, IKeyListener
{
	private const string SHOP_TOOLBAR_PRESET = "shop_toolbar";
	private const string SELECT_CAR_PRESET = "select_car";
	private const string REPAIR_REFILL_PRESET = "repair_refill";
	private const string CAR_DESIGN_PRESET = "car_design";
	
	/// <summary>
	/// Static so it survives the scene load. ShowMain, ShowUpgrades or ShowGarage set it before the
	/// shop starts, and Start reads it.
	/// </summary>
	private static string initPreset = string.Empty;
	
	/// <summary>
	/// This is the car being browsed. It can differ from PlayerProfile.Current.CurrentCar until the
	/// "current" action commits it.
	/// </summary>
	private int activeCarNumber;
	private CarSetup activeCarSetup;
	private CarPartInfo currentCarPartInfo;
	private CarsScroll scroll;
	
	private GUIScriptShopToolbar toolbar = new GUIScriptShopToolbar();
	private GUIScriptSelectCar selectCar = new GUIScriptSelectCar();
	private GUIScriptRepairRefill repairRefill = new GUIScriptRepairRefill();
	private GUIScriptCarDesign carDesign = new GUIScriptCarDesign();
	
	/// <summary>
	/// Maps preset names to camera modes stored as int. Presets without an entry, such as the
	/// toolbar, leave the camera mode unchanged in OnPresetShow.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, int> cameraModes = new System.Collections.Generic.Dictionary<string, int>();
	/// <summary>
	/// Static and consumed by Quit. An empty value sends the player to main_menu.
	/// </summary>
	private static string nextLevelName = string.Empty;
	
	private void Start()
	{	
		GameManager.CameraTarget = this.transform;
		
		cameraModes[SELECT_CAR_PRESET] = (int)CameraMode.ShopSelectCamera;
		cameraModes[REPAIR_REFILL_PRESET] = (int)CameraMode.ShopUpgradeCamera;
		cameraModes[CAR_DESIGN_PRESET] = (int)CameraMode.ShopArgadeCamera;
			
		this.activeCarNumber = PlayerProfile.Current.CurrentCar;
		this.UpdateActiveCarSetup();
			
		this.Load();
		
		
		this.scroll = this.GetComponent<CarsScroll>();
		scroll.Init(activeCarNumber);
		
		// The angle starts unfixed. OnPresetShow later fixes it only while repair_refill is shown.
		scroll.FixAngle(false);
		
		this.toolbar.Init(this, this.GetPreset(SHOP_TOOLBAR_PRESET));
		this.selectCar.Init(this, this.GetPreset(SELECT_CAR_PRESET));
		this.repairRefill.Init(this, this.GetPreset(REPAIR_REFILL_PRESET));
		this.carDesign.Init(this, this.GetPreset(CAR_DESIGN_PRESET));
		// The design script reports part selection and unlock requests back through these
		// callbacks, which act on activeCarSetup.
		this.carDesign.selectCarPartCallback = this.SelectCarPart;
		this.carDesign.unlockWithCoinsCallback = this.UnlockCarPartWithCoins;
		this.carDesign.unlockWithScrewsCallback = this.UnlockCarPartWithScrews;
		
		// When the shop opens on upgrades or the garage, select_car is pushed into the history
		// first so that going back lands on car selection instead of quitting. initPreset is then
		// cleared so a later shop visit starts on car selection.
		if (initPreset != string.Empty && initPreset != SELECT_CAR_PRESET)
		{
			presetsHistory.Add(SELECT_CAR_PRESET);
			SwitchPreset(initPreset);
			initPreset = string.Empty;
		}
		else
		{
			SwitchPreset(SELECT_CAR_PRESET);
		}
	}
	
	public static void ShowMain(string nextLevelName)
	{
		initPreset = SELECT_CAR_PRESET;
		GUIShop.nextLevelName = nextLevelName;
	}
	
	public static void ShowUpgrades(string nextLevelName)
	{
		initPreset = REPAIR_REFILL_PRESET;
		GUIShop.nextLevelName = nextLevelName;
	}
	
	public static void ShowGarage(string nextLevelName)
	{
		initPreset = CAR_DESIGN_PRESET;
		GUIShop.nextLevelName = nextLevelName;
	}

	private void Update()
	{
		// Attachments are refreshed each frame only while repair_refill is the current preset.
		if (this.currentPreset != null && this.currentPreset.Name == REPAIR_REFILL_PRESET)
		{
			this.GetPreset(REPAIR_REFILL_PRESET).UpdateTransformAttachments();
		}
	}
	
	private void UpdateActiveCarSetup()
	{
		// The current car uses the profile's live CarSetup. Any other car loads its own saved
		// setup; for example, browsing car 3 while car 1 is current loads car 3's setup.
		this.activeCarSetup = this.activeCarNumber == PlayerProfile.Current.CurrentCar ?
			PlayerProfile.Current.CarSetup :
			PlayerProfile.Current.LoadCarSetup(this.activeCarNumber);
	}
	
	/// <summary>
	/// Checks run in order: an open IAP shop is closed and the preset re-shown; an empty history
	/// quits; and if no previous preset can be restored, it also quits.
	/// </summary>
	private void GoBack()
	{
		if (GUIIAPShop.IsActive)
		{
			GUIIAPShop.Hide();
			this.currentPreset.Show();
		}
		else if (this.presetsHistory.Count == 0)
		{
			this.Quit();
		}
		else if (!this.SwitchToPreviousPreset())
		{
			this.Quit();
		}
	}
	
	private void Quit()
	{
		this.currentPreset.Hide();
		this.toolbar.Hide();
		
		// A tutorial state of 1 moves to 2 and is saved when the player leaves the shop.
		if (PlayerPrefs.GetInt("Tutorial") == 1)
		{
			PlayerPrefs.SetInt("Tutorial", 2);
			PlayerPrefs.Save();
		}
		if (nextLevelName == string.Empty)
		{
			GameManager.LoadLevel("main_menu");
		}
		else
		{		
			GameManager.LoadLevel(nextLevelName);
			// Cleared after use so a later quit without a new Show* call returns to main_menu.
			nextLevelName = string.Empty;
		}
	}
	
	public override void CustomButtonAction(string actionType, string actionParam)
	{
		// Input is ignored while preset items are animating or a dialog box is open.
		if ((this.currentPreset != null && this.currentPreset.MovingItemsInProgress) ||
			GUIDialogBox.IsActive)
		{
			return;
		}			

		// "back" is matched on the parameter alone, whatever the action type.
		if (actionParam == "back")
		{
			this.GoBack();
		}
		else if (actionType == "open" && actionParam == "iap")
		{
			if (!GUIIAPShop.IsActive)
			{
				// Passing Yes reuses the dialog callback path to open the IAP shop directly.
				this.OpenInAppPurchasesCallback(GUIDialogBoxResult.Yes);
			}	
		}
		else if (actionType == SELECT_CAR_PRESET)
		{
			if (actionParam == "next")
			{
				this.activeCarNumber = GameManager.Data.NextCarNumber(this.activeCarNumber);
				this.UpdateActiveCarSetup();
				this.scroll.ScrollRight(this.activeCarNumber, this.CarsScrollFinished);
				// Navigation buttons stay hidden until CarsScrollFinished re-enables them, so no
				// new next or prev press arrives while the scroll animation runs.
				this.selectCar.ShowNavigationButtons(false);
				this.selectCar.Update(GameManager.Data.GetCarInfo(this.activeCarNumber));
			}
			else if (actionParam == "prev")
			{
				this.activeCarNumber = GameManager.Data.PrevCarNumber(this.activeCarNumber);
				this.UpdateActiveCarSetup();
				this.scroll.ScrollLeft(this.activeCarNumber, this.CarsScrollFinished);
				this.selectCar.ShowNavigationButtons(false);
				this.selectCar.Update(GameManager.Data.GetCarInfo(this.activeCarNumber));
			}
			else if (actionParam == "current")
			{
				// Commits the browsed car as the player's car and saves it. UpdateActiveCarSetup
				// then switches to the profile's live CarSetup.
				PlayerProfile.Current.CurrentCar = this.activeCarNumber;
				PlayerProfile.Current.SaveCurrentCar();
				this.UpdateActiveCarSetup();
				this.selectCar.Update(GameManager.Data.GetCarInfo(this.activeCarNumber));
			}
		}
		else if (actionType == "unlock")
		{
			if (actionParam == "coins")
			{
				this.UnlockCarWithCoins();
			}
			else if (actionParam == "screws")
			{
				this.UnlockCarWithScrews();
			}
		}
		else if (actionType == "upgrade")
		{
			if (actionParam == "acceleration")
			{
				this.Upgrade(CarProgress.Acceleration);
			}
			else if (actionParam == "speed")
			{
				this.Upgrade(CarProgress.Speed);
			}
			else if (actionParam == "handling")
			{
				this.Upgrade(CarProgress.Handling);
			}
			else if (actionParam == "nitro")
			{
				this.Upgrade(CarProgress.Nitro);
			}
			else if (actionParam == "full")
			{
				this.FullUpgrade();
			}
		}
		else if (actionType == "select_tab")
		{
			// The parameter must be a CarPart name; Enum.Parse throws on anything else.
			this.carDesign.SetActiveTab(this.activeCarSetup, (CarPart)Enum.Parse(typeof(CarPart), actionParam));
		}
	}

	public override void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam)
	{
	}

	public override void ScrollBoxMove(IGUIScrollBox scrollBox)
	{
	}
	
	/// <summary>
	/// The toolbar is excluded from the angle and nitro changes, so showing it leaves the car view
	/// as the main preset set it. Only repair_refill fixes the angle and enables nitro.
	/// </summary>
	public override void OnPresetShow(string presetName)
	{
		if (this.cameraModes.ContainsKey(presetName))
		{
			GameManager.CameraScript.SetMode((CameraMode)this.cameraModes[presetName], Speed.VerySlow);
		}
		
		if (presetName != SHOP_TOOLBAR_PRESET)
		{
			this.scroll.FixAngle(presetName == REPAIR_REFILL_PRESET);
			this.scroll.EnableNitro(presetName == REPAIR_REFILL_PRESET);
		}
		
		if (presetName == SELECT_CAR_PRESET)
		{
			this.selectCar.Update(GameManager.Data.GetCarInfo(this.activeCarNumber));
		}
		else if (presetName == REPAIR_REFILL_PRESET)
		{
			this.repairRefill.Update(this.activeCarSetup);
		}
		else if (presetName == CAR_DESIGN_PRESET)
		{
			this.carDesign.SetActiveTab(this.activeCarSetup, this.carDesign.CurrentCarPart);
			// Opening the design preset clears the flag that LevelUp sets and that the stats
			// dialog uses to show its garage attention marker.
			PlayerProfile.Current.NewItemsUnlocked = false;
		}
		
		GameAnalytics.MenuVisit(presetName);
	}
	
	private void CarsScrollFinished()
	{
		// The buttons come back only if the player is still on car selection when the scroll ends.
		if (this.currentPreset != null && this.currentPreset.Name == SELECT_CAR_PRESET)
		{
			this.selectCar.ShowNavigationButtons(true);
		}
	}
	
	private void UnlockCarWithCoins()
	{
		CarInfo car = GameManager.Data.GetCarInfo(this.activeCarNumber);
		
		// The check uses >=, so an exact balance is enough: with cash 100 and price 100, the car
		// unlocks and cash becomes 0. The lock is cleared, then the cash is deducted and saved.
		if (PlayerProfile.Current.Cash >= car.cashPrice)
		{
			Debug.Log("activeCarNumber " + this.activeCarNumber + " " + car.cashPrice);
			Debug.Log("Unlock car with coins before: "+ PlayerProfile.Current.Cash);
			PlayerProfile.Current.Lock(car.lockID, false);
			PlayerProfile.Current.Cash -= car.cashPrice;
			PlayerProfile.Current.SaveCash();
			Debug.Log("Unlock car with coins after: "+PlayerProfile.Current.Cash);
			
			this.selectCar.Update(car);		
			this.toolbar.Update();
			
			GameAnalytics.CarUnlocked(this.activeCarNumber, "coins", car.cashPrice);
			
			GameManager.AudioManager.PlayGUISound("gui_buycar");
		}
		else
		{
			// The toolbar and preset are hidden before the dialog. OpenInAppPurchasesCallback
			// either opens the IAP shop or shows them again.
			this.toolbar.Hide();
			this.currentPreset.Hide();
			GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.NoMoreCoins, this.OpenInAppPurchasesCallback);
		}
	}
	
	private void UnlockCarWithScrews()
	{
		CarInfo car = GameManager.Data.GetCarInfo(this.activeCarNumber);
		
		if (PlayerProfile.Current.Screws >= car.screwsPrice)
		{
			Debug.Log("activeCarNumber " + this.activeCarNumber + " " + car.screwsPrice);
			Debug.Log("Unlock car with screws before: "+PlayerProfile.Current.Screws);
			PlayerProfile.Current.Lock(car.lockID, false);
			PlayerProfile.Current.Screws -= car.screwsPrice;
			PlayerProfile.Current.SaveScrews();
			Debug.Log("Unlock car with screws after: "+PlayerProfile.Current.Screws);
			
			this.selectCar.Update(car);		
			this.toolbar.Update();
	
			GameAnalytics.CarUnlocked(this.activeCarNumber, "screws", car.screwsPrice);
			
			GameManager.AudioManager.PlayGUISound("gui_buycar");
		}
		else
		{
			this.toolbar.Hide();
			this.currentPreset.Hide();
			GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.NoMoreScrews, this.OpenInAppPurchasesCallback);
		}
	}
	
	/// <summary>
	/// An upgrade that CanUpgrade rejects plays the "no" sound and charges nothing.
	/// </summary>
	private void Upgrade(CarProgress progress)
	{
		if (!this.activeCarSetup.CanUpgrade(progress))
		{
			GameManager.AudioManager.PlayGUISound("gui_no");
			return;
		}

		// The price is read before Upgrade runs, so the charge matches the level the car has
		// before the upgrade.
		int price = GameManager.Data.GetCarUpgradePrice(this.activeCarSetup, progress);
		if (PlayerProfile.Current.Screws >= price)
		{	
			Debug.Log("active car setup: " + this.activeCarSetup.CarNumber + " " + GameManager.Data.GetCarUpgradePrice(this.activeCarSetup, progress));
			Debug.Log("Upgrade with screws before: "+PlayerProfile.Current.Screws);
			// The setup is unchanged since price was read, so this recomputed value equals price.
			int screws = GameManager.Data.GetCarUpgradePrice(this.activeCarSetup, progress);
			PlayerProfile.Current.Screws -= screws;
			PlayerProfile.Current.SaveScrews();
			Debug.Log("Upgrade with screws after: "+PlayerProfile.Current.Screws);
			
			this.activeCarSetup.Upgrade(progress);
			this.activeCarSetup.Save();
			
			this.repairRefill.Update(this.activeCarSetup);
			this.toolbar.Update();
			
			GameAnalytics.Upgraded(this.activeCarSetup.CarNumber, progress, price);
			
			if (progress == CarProgress.Nitro)
			{
				GameManager.AudioManager.PlayGUISound("gui_garage_refill_nitro");
			}
			else
			{
				GameManager.AudioManager.PlayGUISound("gui_garage_upgrade");
			}
		}
		else
		{
			this.toolbar.Hide();
			this.currentPreset.Hide();
			GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.NoMoreScrews, this.OpenInAppPurchasesCallback);
		}
	}
	
	private void SelectCarPart(int carNumber, CarPart carPart, int carPartNumber)
	{
		// Without a spawned car there is nothing to re-dress, so the selection is dropped without
		// saving.
		ZombieOne car = GameManager.Car;
		if (car == null)
		{
			return;
		}
		
		this.activeCarSetup.ChangeCarPart(carPart, carNumber, carPartNumber);
		
		// A wheels choice is copied to the back wheels so both axles carry the same part.
		if(carPart == CarPart.Wheels)
		{
			this.activeCarSetup.ChangeCarPart(CarPart.BackWheels, carNumber, carPartNumber);
		}
		
		// Material goes through SetMaterial; other parts are rebuilt on the car with
		// UpdateCarPart, and wheels update both the front and back sets.
		if (carPart == CarPart.Material)
		{
			this.activeCarSetup.SetMaterial(car);
		}
		else if (carPart == CarPart.Wheels)
		{
			this.activeCarSetup.UpdateCarPart(CarPart.Wheels, car);
			this.activeCarSetup.UpdateCarPart(CarPart.BackWheels, car);
		}
		else
		{
			this.activeCarSetup.UpdateCarPart(carPart, car);
		}
		this.activeCarSetup.Save();
		
		this.carDesign.UpdateTab(this.activeCarSetup);

		GameManager.AudioManager.PlayGUISound("gui_design_attache");
	}
	
	private void UnlockCarPartWithCoins(int carNumber, CarPart carPart, int carPartNumber)
	{
		// Kept in a field and looked up with activeCarNumber. The unlock below applies to the
		// design script's current part.
		this.currentCarPartInfo = GameManager.Data.GetCarPartInfo(this.activeCarNumber, carPart, carPartNumber);
		
		if (PlayerProfile.Current.Cash >= this.currentCarPartInfo.cashPrice)
		{
			Debug.Log("activeCarNumber " + this.activeCarNumber + " " + this.currentCarPartInfo.cashPrice);
			Debug.Log("Unlock car part with coins before: " + PlayerProfile.Current.Cash);
			// The setup is saved before the currency is deducted and saved.
			this.activeCarSetup.LockPart(this.carDesign.CurrentCarPart, carPartNumber, false);
			this.activeCarSetup.Save();
			PlayerProfile.Current.Cash -= this.currentCarPartInfo.cashPrice;
			PlayerProfile.Current.SaveCash();

			Debug.Log("Unlock car part with coins after: " + PlayerProfile.Current.Cash);
			
			this.carDesign.UpdateTab(this.activeCarSetup);
			this.toolbar.Update();
			
			GameAnalytics.ItemUnlocked(carNumber, carPart, carPartNumber, "coins", this.currentCarPartInfo.cashPrice);
			
			GameManager.AudioManager.PlayGUISound("gui_shop_getcash");
		}
		else
		{
			this.toolbar.Hide();
			this.currentPreset.Hide();
			GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.NoMoreCoins, this.OpenInAppPurchasesCallback);
		}
	}
	
	private void UnlockCarPartWithScrews(int carNumber, CarPart carPart, int carPartNumber)
	{
		this.currentCarPartInfo = GameManager.Data.GetCarPartInfo(this.activeCarNumber, carPart, carPartNumber);
		
		if (PlayerProfile.Current.Screws >= this.currentCarPartInfo.screwsPrice)
		{
			Debug.Log("activeCarNumber " + this.activeCarNumber + " " + this.currentCarPartInfo.screwsPrice);
			Debug.Log("Unlock car part with screws before: "+PlayerProfile.Current.Screws);
			this.activeCarSetup.LockPart(this.carDesign.CurrentCarPart, carPartNumber, false);
			this.activeCarSetup.Save();
			PlayerProfile.Current.Screws -= this.currentCarPartInfo.screwsPrice;
			PlayerProfile.Current.SaveScrews();
							

			Debug.Log("Unlock car part with screws after: "+PlayerProfile.Current.Screws);
			
			this.carDesign.UpdateTab(this.activeCarSetup);
			this.toolbar.Update();
	
			GameAnalytics.ItemUnlocked(carNumber, carPart, carPartNumber, "screws", this.currentCarPartInfo.screwsPrice);
			
			GameManager.AudioManager.PlayGUISound("gui_shop_getcash");
		}
		else
		{
			this.toolbar.Hide();
			this.currentPreset.Hide();
			GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.NoMoreScrews, this.OpenInAppPurchasesCallback);
		}
	}
	
	/// <summary>
	/// Yes hides the preset and opens the IAP shop together with the toolbar. Any other result
	/// restores the toolbar and preset that were hidden before the dialog.
	/// </summary>
	private void OpenInAppPurchasesCallback(GUIDialogBoxResult res)
	{
		if (res == GUIDialogBoxResult.Yes)
		{
			this.currentPreset.Hide();
			
			GUIIAPShop.Show(this.toolbar, this.InAppPurchasesFinished);
		}
		else
		{
			this.toolbar.Show();
			this.currentPreset.Show();
		}
	}
	
	/// <summary>
	/// The success flag is not read; the preset returns and the IAP shop closes either way.
	/// </summary>
	private void InAppPurchasesFinished(bool success)
	{
		this.currentPreset.Show();
		GUIIAPShop.Hide();
	}
	
	private void FullUpgrade()
	{
		// Full upgrade is a real-money purchase. Its result arrives asynchronously through the
		// IAPID overload below, which forwards only the success flag.
		InAppPurchase.Buy(InAppPurchase.GetFullUpgradeIAPID(this.activeCarSetup.CarNumber), FullUpgradeFinished);
	}
	
	private void FullUpgradeFinished(IAPID iapID, bool success)
	{
		this.FullUpgradeFinished(success);
	}
	
	private void FullUpgradeFinished(bool success)
	{
		// A failed purchase leaves the setup unchanged.
		if (success)
		{
			this.activeCarSetup.FullUpgrade();
			this.activeCarSetup.Save();
		
			this.repairRefill.Update(this.activeCarSetup);
			
			GameManager.AudioManager.PlayGUISound("gui_garage_upgradeformoney");
		}
	}
	
	public bool KeyPressed(MyKey key, MyKeyFunction keyFunction)
	{
		// Unlike button presses, Escape is refused while the IAP shop is open, as well as during
		// item animation or dialogs. Returning false leaves the key unhandled.
		if (this.currentPreset == null || this.currentPreset.MovingItemsInProgress ||
			GUIIAPShop.IsActive || GUIDialogBox.IsActive)
		{
			return false;
		}
		
		if (key == MyKey.Escape)
		{
			this.GoBack();
			GameManager.AudioManager.PlayGUISound("gui_default_back");
			// Returning true marks Escape as consumed by the shop.
			return true;
		}
		return false;
	}
	
	public bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction)
	{
		return false;
	}

	public ListenerPriority Priority
	{
		get { return ListenerPriority.Normal; }
	}
}
