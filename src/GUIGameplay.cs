/*
 * Drives the in-race HUD: one manager owns seven GUIScript helpers, each bound to a preset, and
 * routes button, touch and key input to the car, the pause menu and the autopilot offer. Start
 * picks the gameplay preset for the player's control type before loading, then binds the helpers
 * and fills the job text tables; StartGameplay is called at level start to set up radar, progress
 * and job info. The autopilot flow runs from the dialog preset through an autoplay answer to
 * StartAutopilot, which either spends coins and restarts or opens a coin dialog and the in-app
 * shop, ending in InAppPurchasesFinished. The stored failure callback is the way back to normal
 * play.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameplayPreset {
	public ControlType controlType;
	public string presetName;
}

public class GUIGameplay : GUIPresetManager, IKeyListener {
	// presets
	public const string PAUSE_PRESET = "pause";
	public const string COUNTING_PRESET = "counting";
	public const string AUTOPILOT_DIALOG_PRESET = "autopilot";
	public const string AUTOPILOT_JUMPIN_PRESET = "autopilot_jumpin";
	public const string TOOLBAR_PRESET = "shop_toolbar";
	
	private ZombieOne car;
	private AutopilotCallback autopilotFailedCallback;
	private PowerUp buttonPowerUpIcon;
	
	private GUIScriptGame game = new GUIScriptGame();
	private GUIScriptPause pause = new GUIScriptPause();
	private GUIScriptRadar radar = new GUIScriptRadar();
	private GUIScriptCounting counting = new GUIScriptCounting();
	private GUIScriptAutopilotDialog autopilotDialog = new GUIScriptAutopilotDialog();
	private GUIScriptAutopilotJumpin autopilotJumpin = new GUIScriptAutopilotJumpin();
	private GUIScriptShopToolbar toolbar = new GUIScriptShopToolbar();
	
	/// <summary>
	/// Maps each control type to its gameplay preset name; the first matching entry wins.
	/// </summary>
	public GameplayPreset[] gameplayPresets = new GameplayPreset[0];
	
	private Dictionary<JobType, string> jobInfoTranslates = new Dictionary<JobType, string>();
	private Dictionary<JobType, string> jobIntroTranslates = new Dictionary<JobType, string>();
	
	// Use this for initialization
	void Start() 
	{
		// Must run before Load, because it rewrites presets[0] and Load reads the preset names.
		InitGameplayPresetName();
		
		Load();
		game.Init(this, GetPreset(GameplayPresetName));
		pause.Init(this, GetPreset(PAUSE_PRESET));
		// The radar has no preset of its own and draws into the gameplay preset.
		radar.Init(this, game.Preset);
		counting.Init(this, GetPreset(COUNTING_PRESET));
		autopilotDialog.Init(this, GetPreset(AUTOPILOT_DIALOG_PRESET));
		autopilotJumpin.Init(this, GetPreset(AUTOPILOT_JUMPIN_PRESET));
		toolbar.Init(this, GetPreset(TOOLBAR_PRESET));
		
		// The toolbar is shown only with the in-app shop, so it starts hidden.
		toolbar.Hide();
		
		game.Preset.UpdateTranslates();
		counting.Preset.UpdateTranslates();
		
		jobInfoTranslates.Add(JobType.TimeTrial, "text_job_info_time");
		jobInfoTranslates.Add(JobType.Race, "text_job_info_race");
		jobInfoTranslates.Add(JobType.Collect, "text_job_info_collect");
		jobInfoTranslates.Add(JobType.Trick, "text_job_info_trick");
		jobInfoTranslates.Add(JobType.Trick2, "text_job_info_trick2");
		jobInfoTranslates.Add(JobType.NoDeath, "text_job_info_no_death");
		
		jobIntroTranslates.Add(JobType.TimeTrial, "text_job_intro_time");
		jobIntroTranslates.Add(JobType.Race, "text_job_intro_race");
		jobIntroTranslates.Add(JobType.Collect, "text_job_intro_collect");
		jobIntroTranslates.Add(JobType.Trick, "text_job_intro_trick");
		jobIntroTranslates.Add(JobType.Trick2, "text_job_intro_trick2");
		jobIntroTranslates.Add(JobType.NoDeath, "text_job_intro_no_death");
	}
	
	private void InitGameplayPresetName()
	{
		ControlType controlType = PlayerProfile.Current.ControlType;
		foreach (GameplayPreset gameplayPreset in gameplayPresets)
		{
			if (gameplayPreset.controlType == controlType)
			{
				// Relies on presets having at least one element; if no entry matches, presets[0]
				// keeps its earlier value.
				presets[0] = gameplayPreset.presetName;
				break;
			}
		}
	}
	
	public string GameplayPresetName
	{
		get
		{
			return presets[0];
		}
	}
	
	// Called in start of the level
	public void StartGameplay(Job currentJob, GameStats stats)
	{
		car = GameManager.Car;
		
		SwitchPreset(GameplayPresetName);
		
		// In autopilot mode the jump-in overlay sits over the HUD and the driving buttons are
		// disabled.
		if (GameManager.Gameplay.AutopilotMode)
		{
			ShowPreset(AUTOPILOT_JUMPIN_PRESET);
			game.EnableControlButtons(false);
		}
		
		//initial progress = 0
		game.SetProgress(0, 0);
		game.SetPowerUpIcon(PowerUp.NONE);
		game.SetButtonPowerUpIcon(PowerUp.NONE);
		game.SetJobIcon(currentJob.type);
		
		InitRadar(currentJob);
		InitProgress(currentJob);
		UpdateJobInfo(currentJob, stats);
	}
	
	private void InitRadar(Job currentJob)
	{
		JobType jobType = currentJob.type;
		RadarItemType radarItemType = RadarItemType.None;
		List<Transform> transforms = new List<Transform>();
		
		// Collect jobs track every collectable GetItem in the scene; Race jobs track the ghost if
		// one exists.
		if (jobType == JobType.Collect)
		{
			radarItemType = RadarItemType.Item;
			Object[] objs = Object.FindObjectsOfType(typeof(GetItem));
			foreach (GetItem o in objs)
			{
				if (o.itemType == ItemType.Collectable)
					transforms.Add(o.transform);
			}
		}
		else if (jobType == JobType.Race)
		{
			radarItemType = RadarItemType.Enemy;
			if (GameManager.Gameplay.ghost != null)
				transforms.Add(GameManager.Gameplay.ghost.transform);
		}
		
		// The radar is enabled here only when there is something to track, e.g. a Race with no
		// ghost adds nothing.
		if (radarItemType != RadarItemType.None && transforms.Count > 0)
		{
			radar.Add(radarItemType, transforms.ToArray());
			radar.Enabled = true;
		}
	}
	
	private void InitProgress(Job currentJob)
	{
		// Race passes 2 and every other job 1, matching the two values SetPlayersProgress takes.
		if (currentJob.type == JobType.Race)
			game.EnableProgress(true, 2);
		else
			game.EnableProgress(true, 1);
	}
	
	private string GetJobInfoString(Job currentJob, bool intro)
	{
		JobType jobType = currentJob.type;
		
		Dictionary<JobType, string> dict = intro ? jobIntroTranslates : jobInfoTranslates;
		
		// Job types without an entry in the chosen table give an empty string.
		if (!dict.ContainsKey(jobType))
			return string.Empty;
		
		// -1 marks a count as unused; job types other than Collect, Trick and Trick2 keep it, so
		// their CURRENT and TOTAL placeholders are left as they are.
		int currentCount = -1;
		int totalCount = -1;
		
		int currentCount2 = -1;
		int totalCount2 = -1;
		
		switch (jobType)
		{
		case JobType.Collect:
			totalCount = currentJob.value;
			currentCount = GameManager.Gameplay.stats.Collectables;
			// Clamped so the text never shows more than the target, e.g. 7 collected of 5 shows 5
			// of 5.
			currentCount = Mathf.Min(currentCount, totalCount);
			break;
		case JobType.Trick:
			totalCount = currentJob.value;
			currentCount = GameManager.Gameplay.stats.GetTricksCount(currentJob.trickType);
			currentCount = Mathf.Min(currentCount, totalCount);
			break;
		case JobType.Trick2:
			totalCount = currentJob.value;
			currentCount = GameManager.Gameplay.stats.GetTricksCount(currentJob.trickType);
			currentCount = Mathf.Min(currentCount, totalCount);
			totalCount2 = currentJob.value2;
			currentCount2 = GameManager.Gameplay.stats.GetTricksCount(currentJob.trickType2);
			currentCount2 = Mathf.Min(currentCount2, totalCount2);
			break;
		default:
			break;
		}
		
		// TIME is always replaced with the three-star time, whatever the job type.
		string info = Multilanguage.Get(dict[jobType]).Replace("<TIME>", GameStats.TimeString(currentJob.Time3Stars));
		if (currentCount != -1 || totalCount != -1)
		{
			info = info.Replace("<CURRENT>", currentCount.ToString()).Replace("<TOTAL>", totalCount.ToString());
			if (currentJob.type == JobType.Trick2)
			{
				info = info.Replace("<CURRENT2>", currentCount2.ToString()).Replace("<TOTAL2>", totalCount2.ToString());
			}
		}
		if (currentJob.type == JobType.Trick || currentJob.type == JobType.Trick2)
		{
			info = info.Replace("<TRICK>", Multilanguage.GetTrickName(currentJob.trickType));
			if (currentJob.type == JobType.Trick2)
			{
				info = info.Replace("<TRICK2>", Multilanguage.GetTrickName(currentJob.trickType2));
			}
		}
		if (currentJob.type == JobType.Collect)
		{
			// The key comes from the lowercased enum name, e.g. a member named Foo gives
			// text_collectables_foo.
			info = info.Replace("<OBJECTS>", Multilanguage.Get("text_collectables_" + System.Enum.GetName(typeof(CollectableType), currentJob.collectableType).ToLower()));
		}
		
		return info;
	}
	
	public void UpdateJobInfo(Job currentJob, GameStats stats)
	{
		game.SetJobInfo(GetJobInfoString(currentJob, false));
		
		// Only count-based jobs get the finished icon, and nothing here clears it again.
		if (currentJob.type == JobType.Collect || currentJob.type == JobType.Trick || currentJob.type == JobType.Trick2)
		{
			if (currentJob.AreConditionsFulfilled(stats))
			{
				game.SetJobFinishedIcon();
			}
		}
	}
	
	public override void CustomButtonAction(string actionType, string actionParam)
	{
		if (actionType == "use")
		{
			// The power-up button icon is cleared only when activation succeeds.
			if (!GameManager.Paused && GameManager.Gameplay.ActivateCurrentPowerUp())
				SetButtonPowerUpIcon(PowerUp.NONE);
		}
		else if (actionParam == "back")
		{
			if (GUIIAPShop.IsActive)
			{
				GUIIAPShop.Hide();
				InAppPurchasesFinished(true);
			}
		}
		// Action events
		else if (actionType == "action")
		{
			if (actionParam == PAUSE_PRESET)
			{
				if (GameManager.Gameplay.GameplayStarted)
				{
					SwitchPreset(PAUSE_PRESET);
					// The jump-in overlay is hidden during pause and shown again on resume.
					if (GameManager.Gameplay.AutopilotMode)
					{
						HidePreset(AUTOPILOT_JUMPIN_PRESET);
					}
					GameManager.PauseGame(true);
				}
			}
			else if (actionParam == "resume")
			{
				// Saves the sound and music toggles that may have changed on the pause screen.
				PlayerProfile.Current.SaveOptions();
				SwitchToPreviousPreset();
				if (GameManager.Gameplay.AutopilotMode)
				{
					ShowPreset(AUTOPILOT_JUMPIN_PRESET);
				}
				GameManager.Gameplay.ResumeWithCounting(1, true);
			}
			else if (actionParam == "restart")
			{
				PlayerProfile.Current.SaveOptions();
				currentPreset.Hide();
				GameManager.Gameplay.RestartGame();
			}
			else if (actionParam == "menu")
			{
				PlayerProfile.Current.SaveOptions();
				currentPreset.Hide();
				GameManager.Gameplay.QuitToLevelMenu();
			}
			else if (actionParam == "sound")
			{
				PlayerProfile.Current.UseSound = !PlayerProfile.Current.UseSound;
				GameManager.AudioManager.UpdateUseSound();
				pause.UpdateButtonSprites();
			}
			else if (actionParam == "music")
			{
				// Any nonzero volume turns off, e.g. 0.5 becomes 0, and 0 becomes 1.
				PlayerProfile.Current.MusicVolume = PlayerProfile.Current.MusicVolume > 0 ? 0 : 1;
				GameManager.AudioManager.UpdateMusicVolume();
				pause.UpdateButtonSprites();
			}
			else if (actionParam == "jumpin")
			{
				if (GameManager.Gameplay.GameplayStarted)
				{
					GameManager.Gameplay.AutopilotMode = false;
					HidePreset(AUTOPILOT_JUMPIN_PRESET);
					game.EnableControlButtons(true);
					// Restores the power-up icon that SetButtonPowerUpIcon stored but kept hidden
					// while autopilot was on.
					game.SetButtonPowerUpIcon(buttonPowerUpIcon);
					GameManager.PauseGame(false);
					GameManager.Gameplay.ResumeWithCounting(1, false);
				}
			}
			else if (actionParam == AUTOPILOT_DIALOG_PRESET && GameManager.Gameplay.GameplayStarted)
			{
				GameManager.PauseGame(true);
				// If the player declines or cannot pay, ResumeGameplayAfterAutopilot brings back
				// the HUD and resumes with a countdown.
				ShowAutopilotDialog(new AutopilotCallback(ResumeGameplayAfterAutopilot));
			}
		}
		else if (actionType == "autoplay")
		{
			if (actionParam == "yes")
			{
				StartAutopilot(GameManager.Gameplay.currentJob);
			}
			else if (actionParam == "no")
			{
				// Relies on ShowAutopilotDialog having stored the callback earlier.
				autopilotFailedCallback();
			}
		}
	}
	
	public override void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam)
	{
		if (actionType == "use")
		{
			// The pushed look of the power-up button follows the touch even before gameplay
			// starts.
			game.SetButtonPowerUpPushed(touch.IsOn);
			return;
		}

		if (GameManager.Gameplay.GameplayStarted)
		{
			// Turning reacts only while the touch is on; release sends nothing.
			if (actionType == "turn" && touch.IsOn) {
				if (actionParam == "left") {
					car.TorqueCar(TorqueMode.LEFT);
				} else if (actionParam == "right") {
					car.TorqueCar(TorqueMode.RIGHT);
				}
			}
			else if (actionType == "move")
			{
				if (actionParam == "back")
				{
					car.Drive(touch.IsOn ? DriveMode.BACK : DriveMode.STOP);
				}
				else if (actionParam == "forward")
				{
					// Pressing forward or turbo also spends nitro, and release sends STOP.
					if (touch.IsOn)
						GameManager.Gameplay.UseNitro();
					car.Drive(touch.IsOn ? DriveMode.FORWARD : DriveMode.STOP);
				}				
			}
			else if (actionType == "action" && actionParam == "turbo")
			{
				if (touch.IsOn)
					GameManager.Gameplay.UseNitro();
				car.Turbo(touch.IsOn ? DriveMode.FAST : DriveMode.STOP);
			}
		}
	}
	
	public override void OnPresetShow(string presetName)
	{
		if (presetName == GameplayPresetName)
		{
			// Each time the HUD preset appears, the autopilot button state is refreshed and the
			// power-up button shown as released.
			game.EnableAutopilotButton(GameManager.Gameplay.ShowAutopilotButton);
			game.SetButtonPowerUpPushed(false);
		}
		else if (presetName == AUTOPILOT_DIALOG_PRESET)
		{
			// Refreshes price and coin total each time the offer appears.
			autopilotDialog.Update(GameManager.Gameplay.currentJob);
		}
	}
	
	public void SetPowerUpIcon(PowerUp powerUp)
	{
		game.SetPowerUpIcon(powerUp);
	}
	
	public void SetButtonPowerUpIcon(PowerUp powerUp)
	{
		// The icon is always stored but shown as NONE during autopilot until the player jumps in.
		buttonPowerUpIcon = powerUp;
		if (GameManager.Gameplay.AutopilotMode)
		{
			game.SetButtonPowerUpIcon(PowerUp.NONE);
		}
		else
		{
			game.SetButtonPowerUpIcon(powerUp);
		}
	}
	
	public void UseNitro()
	{
		game.UseNitro();
	}
	
	public void EnableAutopilotButton(bool enable)
	{
		game.EnableAutopilotButton(enable);
	}
	
	public void SetTimeString(string timeString)
	{
		game.SetTimeString(timeString);
	}
	
	public void SetJobInfo(string jobInfo)
	{
		game.SetJobInfo(jobInfo);
	}
	
	public void AddToConsole(string text)
	{
		game.AddToConsole(text);
	}

	public void SetPlayersProgress(float progressPlayer1, float progressPlayer2)
	{
		game.SetProgress(progressPlayer1, progressPlayer2);
	}
	
	public void ShowSkipCameraButton(bool show)
	{
		// The intro text is built only when the button is shown.
		counting.ShowIntro(show, show ? GetJobInfoString(GameManager.Gameplay.currentJob, true) : string.Empty);
	}
	
	public void StartCounting(GUICountingCallback countingCallback, int countingStart)
	{
		counting.StartCounting(countingCallback, countingStart);
	}
	
	public void ShowAutopilotDialog(AutopilotCallback autopilotFailedCallback)
	{
		this.autopilotFailedCallback = autopilotFailedCallback;
		SwitchPreset(AUTOPILOT_DIALOG_PRESET);
	}
	
	private void StartAutopilot(Job currentJob)
	{
		// The dialog is hidden first; InAppPurchasesFinished shows it again after the shop.
		currentPreset.Hide();
		int price = GameManager.Data.GetAutopilotPrice(currentJob);
		
		if (PlayerProfile.Current.Cash >= price)
		{
			PlayerProfile.Current.Cash -= price;
			PlayerProfile.Current.SaveCash();
			
			// Autopilot mode is set after the restart call, so the restarted run starts on
			// autopilot.
			GameManager.Gameplay.RestartGame();
			GameManager.Gameplay.AutopilotMode = true;
		}
		else
		{
			GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.NoMoreCoins, new GUIDialogBoxCallback(OpenInAppPurchasesCallback));
		}
	}
	
	private void ResumeGameplayAfterAutopilot()
	{
		SwitchPreset(GameplayPresetName);
		GameManager.Gameplay.ResumeWithCounting(1, true);
	}
	
	private void OpenInAppPurchasesCallback(GUIDialogBoxResult res)
	{
		if (res == GUIDialogBoxResult.Yes)
		{
			GUIIAPShop.Show(toolbar, new GUIInAppPurchaseCallback(InAppPurchasesFinished));
		}
		else
		{
			autopilotFailedCallback();
		}
	}
	
	/// <summary>
	/// The success flag is not used; the shop and toolbar are closed and the current preset shown
	/// either way.
	/// </summary>
	private void InAppPurchasesFinished(bool success)
	{
		GUIIAPShop.Hide();
		toolbar.Hide();
		currentPreset.Show();
	}
	
	#region IKeyListener implementation
	
	public bool KeyPressed(MyKey key, MyKeyFunction keyFunction)
	{
		// Keys are ignored before gameplay starts, without a preset, or while preset items are
		// moving.
		if (!GameManager.Gameplay.GameplayStarted || currentPreset == null || currentPreset.MovingItemsInProgress)
		{
			return false;
		}
		
		// While the in-app shop is open, Escape is left to other listeners.
		if (key == MyKey.Escape && !GUIIAPShop.IsActive)
		{
			if (currentPreset.Name == GameplayPresetName)
			{
				if (!GameManager.Paused)
				{
					SwitchPreset(PAUSE_PRESET);
					if (GameManager.Gameplay.AutopilotMode)
					{
						HidePreset(AUTOPILOT_JUMPIN_PRESET);
					}
					GameManager.PauseGame(true);
					return true;
				}
			}
			else if (currentPreset.Name == PAUSE_PRESET)
			{
				PlayerProfile.Current.SaveOptions();
				currentPreset.Hide();
				GameManager.Gameplay.QuitToLevelMenu();
				return true;
			}
		}
		
		// Returns true only when Escape was handled.
		return false;
	}

	public bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction) {
		return false;
	}
	
	public ListenerPriority Priority {
		get { return ListenerPriority.Normal; }
	}
	
	#endregion
}
