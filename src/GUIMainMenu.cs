/*
 * Runs the main menu scene as a preset manager that owns the main, info and options presets. It
 * turns button actions into profile changes, scene loads, dialogs and external links, and it
 * handles Escape. Start authenticates with Game Center, loads the presets and initialises one
 * script per preset before it switches to the main preset. The reset-game, restore-purchase and
 * quit flows each hide the current preset first and show it again from their callback. GameURL
 * entries map a game id to an iPhone or iPad link, chosen by the profile manager's device check.
 */
using UnityEngine;

[System.Serializable]
public class GameURL {
	public string id = string.Empty;
	public string iPhone = string.Empty;
	public string iPad = string.Empty;
	
	/// <summary>
	/// Returns an empty string when the id differs, so callers can scan an array and treat empty as
	/// no match. A matching entry whose device URL is empty also yields empty.
	/// </summary>
	public string GetURL(string id) {
		if (this.id != id) {
			return string.Empty;
		}
		
		if (GameManager.GUIManager.ProfileManager.IsIPad) {
			return this.iPad;
		}
		return this.iPhone;
	}
}

public class GUIMainMenu : GUIPresetManager, IKeyListener {
	
	private const string WORLD_PRESET = "main_menu";
	private const string INFO_PRESET = "mm_info";
	private const string OPTIONS_PRESET = "options";

    DevUtilsStarter devUtilsStarter;
	
    public bool devMode = false;

	GUIScriptMainMenu main = new GUIScriptMainMenu();
	GUIScriptInfo info = new GUIScriptInfo();
	GUIScriptOptions options = new GUIScriptOptions();

	public Sound soundStart = new Sound(AudioGroupID.GUI);
	
	public string fbUrl = "fb://pages/ExampleGamePage";
	public GameURL[] gameUrls = new GameURL[0];
	
	private void Start() {
        GameCenterUtils.Authenticate();
        devUtilsStarter = new DevUtilsStarter();
		// Presets are fetched only after Load. OnPresetShow uses devUtilsStarter and main, so both
		// exist before the first SwitchPreset.
		Load();
		main.Init(this, GetPreset(WORLD_PRESET));
		info.Init(this, GetPreset(INFO_PRESET));
		options.Init(this, GetPreset(OPTIONS_PRESET));
        
		SwitchPreset(WORLD_PRESET);
	}
	
	/// <summary>
	/// actionType selects the handler group and actionParam the specific action. An unknown
	/// "action" param or an unknown action type does nothing.
	/// </summary>
	public override void CustomButtonAction(string actionType, string actionParam) {
		if (actionType == "action") {
			if (actionParam == "start") {
				soundStart.Play();
				GUISelectJob.SelectNone();
				GameManager.LoadLevel("menu_select_level");
			}
			else if (actionParam == "sound") {
				PlayerProfile.Current.UseSound = !PlayerProfile.Current.UseSound;
				PlayerProfile.Current.SaveOptions();
				GameManager.AudioManager.UpdateUseSound();
				options.UpdateButtons();
			}
			else if (actionParam == "music") {
				// Toggles rather than restores: any positive volume becomes 0 and 0 becomes 1, so
				// a partial volume is not kept.
				PlayerProfile.Current.MusicVolume = (PlayerProfile.Current.MusicVolume > 0) ? 0 : 1;
				PlayerProfile.Current.SaveOptions();
				GameManager.AudioManager.UpdateMusicVolume();
				options.UpdateButtons();
			}
			else if (actionParam == "reset_tutorial") {
				PlayerProfile.Current.ResetTutorial();
			}
			else if (actionParam == "reset_game") {
				ResetGame();
			}
			else if (actionParam == "restore_purchases") {
				RestorePurchases();
			}
			else if (actionParam == "fb") {
				Application.OpenURL(fbUrl);
			}
			else if (actionParam == "gc_achievements") {
				GameCenterUtils.ShowAchievementsUI();
			}
			else if (actionParam == "gc_leaderboards") {
				GameCenterUtils.ShowLeaderboardsUI();
			}
		}
		else if (actionType == "control") {
			// actionParam must be a ControlType member name. Otherwise System.Enum.Parse throws
			// ArgumentException before anything is saved.
			PlayerProfile.Current.ControlType = (ControlType)System.Enum.Parse(typeof(ControlType), actionParam);
			PlayerProfile.Current.SaveOptions();
			options.UpdateButtons();
		} else if (actionType == "game") {
			// Opens the first entry whose id matches actionParam and whose URL for the current
			// device is non-empty. Once one URL opens, later entries are not tried.
			foreach (GameURL gameUrl in gameUrls) {
				string url = gameUrl.GetURL(actionParam);
				if (url != string.Empty) {
					Application.OpenURL(url);
					break;
				}
			}
		}
	}
	
	public override void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam) {
	}
	
	public override void OnPresetShow(string presetName) {
		if (presetName == WORLD_PRESET) {
			main.Bounce();
		}
        
        GameAnalytics.MenuVisit(presetName);
        // Dev utilities are enabled only while the info preset is shown and are disabled on every
        // other preset.
        devUtilsStarter.Enable(presetName == INFO_PRESET);
	}
	
	private void ResetGame() {
		// The preset stays hidden while the dialog is open, and ResetGameDialogCallback shows it
		// again whatever the answer.
		currentPreset.Hide();
		GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.ResetGame, new GUIDialogBoxCallback(ResetGameDialogCallback));
	}
	
	private void ResetGameDialogCallback(GUIDialogBoxResult res) {
		currentPreset.Show();
		if (res == GUIDialogBoxResult.Yes) {
			PlayerProfile.Current.Reset(false);
			PlayerProfile.Current.Save();
		}
	}
	
	private void RestorePurchases() {
		currentPreset.Hide();
		// RestorePurchasesFinished shows the preset again whether or not the restore succeeded.
		GUIIAPRestore.Restore(new GUIInAppPurchaseCallback(RestorePurchasesFinished), GUIDialogBoxType.OpenAppStore);
	}
	
	private void RestorePurchasesFinished(bool success) {
		currentPreset.Show();
	}
	
	private void QuitToOSCallback(GUIDialogBoxResult res) {
		if (res == GUIDialogBoxResult.Yes) {
			Application.Quit();
		}
		else {
			currentPreset.Show();
		}
	}

	public bool KeyPressed (MyKey key, MyKeyFunction keyFunction) {
		// Keys are ignored, and reported as not handled, while no preset is active, items are
		// still moving or a dialog is open.
		if (currentPreset == null || currentPreset.MovingItemsInProgress || GUIDialogBox.IsActive) {
			return false;
		}
		
		if (key == MyKey.Escape) {
			if (currentPreset.Name == INFO_PRESET) {
				SwitchPreset(WORLD_PRESET);
				GameManager.AudioManager.PlayGUISound("gui_default_back");
				return true;
			}
			if (currentPreset.Name == OPTIONS_PRESET) {
				SwitchPreset(WORLD_PRESET);
				GameManager.AudioManager.PlayGUISound("gui_default_back");
				return true;
			}
			// On the main preset Escape asks to quit. QuitToOSCallback quits on Yes or shows the
			// preset again, and this path still falls through to return false.
			if (currentPreset.Name == WORLD_PRESET) {
				currentPreset.Hide();
				GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.QuitToOS, new GUIDialogBoxCallback(QuitToOSCallback));
			}
		}
		
		return false;
	}

	public bool KeyHold (MyKey key, bool isOn, MyKeyFunction keyFunction) {
		return false;
	}

	public ListenerPriority Priority {
		get {
			return ListenerPriority.Normal;
		}
	}
	
	private void OnGUI() {
		// A debug button at a fixed pixel rect that loads the dev scene. It is drawn only while
		// devMode is true.
		if (devMode) {
			if (GUI.Button(new Rect(20, 160, 80, 40), "DevScreen")) {
				GameManager.LoadLevel("dev");
			}
		}
	}
}
