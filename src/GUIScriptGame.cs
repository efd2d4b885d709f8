/*
 * Runs the in-race HUD. Init caches the preset's images, sprites, text fields and buttons, and
 * fills lookup tables from power-up type and job type to sprites. It also sets up nitro and starts
 * a console coroutine that never stops. Gameplay code then pushes state through the public
 * setters: progress markers slide between two rects, power-up icons swap sprites, and UseNitro
 * animates a 10% drain before retiring the nitro widgets. Console lines stack below a prototype
 * text field. The coroutine retires the oldest line after it has shown and blinked, then scrolls
 * the group by one line height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScriptGame : GUIScript {
	
	private const float consoleTextDuration = 2.0f;
	private const float consoleMoveTime = 0.3f;
	private const float consoleBlinkTime = 1.0f;
	private const float consoleBlinkSpeed = 12.0f;
	
	// Progress bar
	private GUIRect rectProgressStart;
	private GUIRect rectProgressEnd;
	private IGUIImage imageProgressPlayer1;
	private IGUIImage imageProgressPlayer2;
	private IGUIImage imageProgressBackground;
	private IGUISprite spritePlayer11;
	private IGUISprite spritePlayer12;
	private IGUISprite spritePlayer21;
	private IGUISprite spritePlayer22;
	/// <summary>
	/// Tracks which leader sprites are set, so they are swapped only when the lead changes. It
	/// starts true, so nothing is swapped while player one leads or ties.
	/// </summary>
	private bool wasFirst = true;

	// PowerUp
	private Dictionary<PowerUp, IGUISprite> powerUpSprites = new Dictionary<PowerUp, IGUISprite>();
	private IGUIImage imagePowerUp;
	private IGUIImage imagePowerUpIcon;

	private Dictionary<PowerUp, IGUISprite> buttonPowerUpSprites = new Dictionary<PowerUp, IGUISprite>();
	private Dictionary<PowerUp, IGUISprite> buttonPowerUpSpritesDown = new Dictionary<PowerUp, IGUISprite>();
	private IGUIImage imageButtonPowerUp;
	private IGUIImage imageButtonPowerUpIcon;
	private IGUIImage imageButtonPowerUpIconDown;
	
	// Nitro
	private IGUIImage iconNitro;
	private IGUIProgressBar progressNitro;
	private IGUIImage iconOutOfNitro;
	private IGUITextField textNitro;

	// Autopilot
	private IGUIImage imageAutopilot;
	
	// Job sprites
	private Dictionary<JobType, string> jobSprites = new Dictionary<JobType, string>();

	// Console
	IGUITextField consoleTextPrototype;
	IGUIGroup consoleGroup;
	GUIRect consoleInitRect;
	/// <summary>
	/// Creation time of each console line, keyed by its clone. ConsoleCoroutine reads it to time
	/// the line's removal.
	/// </summary>
	Dictionary<IGUIItem, float> consoleTextsTimes = new Dictionary<IGUIItem, float>();
	int consoleTextHeight;
	/// <summary>
	/// Grows with every added line and is never reduced. It keeps clone IDs unique and sets each
	/// line's vertical offset.
	/// </summary>
	int nextConsoleTextNumber = 0;


	// Steering Controls
	private GUISmoothButtons buttonsLeftRight = new GUISmoothButtons();
	private GUISmoothButtons buttonsForwardBackward = new GUISmoothButtons();
	
	public GUIScriptGame() : base() {
	}
	
	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
		
		// Progress Bar
		imageProgressPlayer1 = preset.GetImage("ui_progress_p1");
		imageProgressPlayer2 = preset.GetImage("ui_progress_p2");
		imageProgressBackground = preset.GetImage("ui_progress");
		rectProgressStart = preset.GetRect("rect_progress_start");
		rectProgressEnd = preset.GetRect("rect_progress_end");
		spritePlayer11 = preset.GetSprite("ui_progress_p1_1");
		spritePlayer12 = preset.GetSprite("ui_progress_p1_2");
		spritePlayer21 = preset.GetSprite("ui_progress_p2_1");
		spritePlayer22 = preset.GetSprite("ui_progress_p2_2");
		
		// PowerUp
		powerUpSprites.Add(PowerUp.NITRO, preset.GetSprite("ui_power_rocket"));
		powerUpSprites.Add(PowerUp.JUMP, preset.GetSprite("ui_power_spring"));
		powerUpSprites.Add(PowerUp.FLY, preset.GetSprite("ui_power_wing"));
		powerUpSprites.Add(PowerUp.JETPACK, preset.GetSprite("ui_power_jetpack"));
		imagePowerUp = preset.GetImage("ui_nextPowerup");
		imagePowerUpIcon = preset.GetImage("ui_nextPowerup_icon");
		
		buttonPowerUpSprites.Add(PowerUp.NITRO, preset.GetSprite("ui_power_rocket_bt"));
		buttonPowerUpSprites.Add(PowerUp.JUMP, preset.GetSprite("ui_power_spring_bt"));
		buttonPowerUpSprites.Add(PowerUp.FLY, preset.GetSprite("ui_power_wing_bt"));
		buttonPowerUpSprites.Add(PowerUp.JETPACK, preset.GetSprite("ui_power_jetpack_bt"));
		
		buttonPowerUpSpritesDown.Add(PowerUp.NITRO, preset.GetSprite("ui_power_rocket_bt_down"));
		buttonPowerUpSpritesDown.Add(PowerUp.JUMP, preset.GetSprite("ui_power_spring_bt_down"));
		buttonPowerUpSpritesDown.Add(PowerUp.FLY, preset.GetSprite("ui_power_wing_bt_down"));
		buttonPowerUpSpritesDown.Add(PowerUp.JETPACK, preset.GetSprite("ui_power_jetpack_bt_down"));
		
		imageButtonPowerUp = preset.GetImage("ui_bt_powerup");
		imageButtonPowerUpIcon = preset.GetImage("ui_bt_powerup_icon");
		imageButtonPowerUpIconDown = preset.GetImage("ui_bt_powerup_icon_down");

		// Nitro
		iconNitro = preset.GetImage("ui_nitro_bottle");
		iconOutOfNitro = preset.GetImage("ui_nitro_empty");
		progressNitro = preset.GetProgressBar("rect_nitro_back");
		textNitro = preset.GetTextField("ui_nitro_percent");
		// Must come after the nitro lookups above, because InitNitro writes to those widgets.
		InitNitro();

		// Autopilot Button
		imageAutopilot = preset.GetImage("ui_bt_autopilot");

		// Job sprites
		jobSprites.Add(JobType.TimeTrial, "ui_job_time");
		jobSprites.Add(JobType.Race, "ui_job_race");
		jobSprites.Add(JobType.Collect, "ui_job_collect");
		jobSprites.Add(JobType.Trick, "ui_job_trick");
		jobSprites.Add(JobType.Trick2, "ui_job_trick");
		jobSprites.Add(JobType.NoDeath, "ui_job_bomb");
		
		// Console
		consoleTextPrototype = preset.GetTextField("ui_combo");
		// The prototype is only a template for clones and stays hidden itself.
		consoleTextPrototype.GameplayEnabled = false;
		consoleTextHeight = consoleTextPrototype.Font.LineHeight;
		consoleGroup = preset.GetGroup("ui_combo");
		consoleInitRect = preset.GetRect("ui_combo");
		// Started on the preset's parent and never stopped, so it checks the console group every
		// frame.
		preset.Parent.StartCoroutine(ConsoleCoroutine());
		
		
		// Steering controls
		buttonsLeftRight.Add(preset.GetButton("ui_bt_turnLeft"));
		buttonsLeftRight.Add(preset.GetButton("ui_bt_turnRight"));
		buttonsLeftRight.Init();

		buttonsForwardBackward.Add(preset.GetButton("ui_bt_forward"));
		buttonsForwardBackward.Add(preset.GetButton("ui_bt_back"));
		buttonsForwardBackward.Init();
		
		// Turbo button
		preset.EnableGameplay("ui_bt_turbo", PlayerProfile.Current.CarSetup.CarNumber == 9);
	}
	
	// Control Buttons
	public void EnableControlButtons(bool enable) {
		preset.EnableGameplay("ui_bt_forward", enable);
		preset.EnableGameplay("ui_bt_back", enable);
		preset.EnableGameplay("ui_bt_turnLeft", enable);
		preset.EnableGameplay("ui_bt_turnRight", enable);
		preset.EnableGameplay("ui_bt_turbo", enable && PlayerProfile.Current.CarSetup.CarNumber == 9);
	}

	// Progress bar
	public void EnableProgress(bool enable, int players) {
		imageProgressPlayer1.AlwaysEnabled = enable;
		imageProgressPlayer1.GameplayEnabled = enable;
		// The second marker appears only with exactly two players.
		imageProgressPlayer2.AlwaysEnabled = enable && players == 2;
		imageProgressPlayer2.GameplayEnabled = enable && players == 2;
		imageProgressBackground.GameplayEnabled = enable;
	}

	public void SetProgress(float progressPlayer1, float progressPlayer2) {
		UpdateProgress(imageProgressPlayer1, progressPlayer1);
		// A value of -1 for player two means a single-player race: only player one's marker moves
		// and the leader sprites never change.
		if (progressPlayer2 != -1) {
			UpdateProgress(imageProgressPlayer2, progressPlayer2);
			// A tie counts as player one leading.
			bool playerOneIsFirst = (progressPlayer1 >= progressPlayer2);
			if (playerOneIsFirst != wasFirst) {
				wasFirst = playerOneIsFirst;
				if (playerOneIsFirst) {
					imageProgressPlayer1.Sprite = spritePlayer11;
					imageProgressPlayer2.Sprite = spritePlayer22;
				}
				else {
					imageProgressPlayer1.Sprite = spritePlayer12;
					imageProgressPlayer2.Sprite = spritePlayer21;
				}
			}
		}
	}
	
	private void UpdateProgress(IGUIImage image, float progress) {
		// Out-of-range progress is pinned to the ends of the bar.
		progress = Mathf.Clamp01(progress);
		Rect screenRect = image.ScreenRect;
		// Interpolates between the start and end rect x, then adds half the width difference to
		// centre the marker. For example, start x 100, end x 300, progress 0.25, start width 20
		// and marker width 10 give 75 + 75 + 5 = 155. y centres the marker on the start rect, and
		// both values are truncated to whole pixels.
		screenRect.x = (int)((1 - progress) * rectProgressStart.x + progress * rectProgressEnd.x + (rectProgressStart.width - screenRect.width) * 0.5f);
		screenRect.y = (int)(rectProgressStart.y + (rectProgressStart.height - screenRect.height) * 0.5f);
		image.ScreenRect = screenRect;
	}
	
	// PowerUp
	public void SetPowerUpIcon(PowerUp powerUp) {
		// Any power-up missing from the table hides both the frame and the icon.
		if (powerUpSprites.ContainsKey(powerUp)) {
			imagePowerUpIcon.Sprite = powerUpSprites[powerUp];
			imagePowerUpIcon.GameplayEnabled = true;
			imagePowerUp.GameplayEnabled = true;
		}
		else {
			imagePowerUpIcon.GameplayEnabled = false;
			imagePowerUp.GameplayEnabled = false;
		}
	}
	
	public void SetButtonPowerUpIcon(PowerUp powerUp) {
		if (buttonPowerUpSprites.ContainsKey(powerUp)) {
			imageButtonPowerUpIcon.Sprite = buttonPowerUpSprites[powerUp];
			// The down-state table has the same four keys, so this lookup cannot miss once the
			// first one matched.
			imageButtonPowerUpIconDown.Sprite = buttonPowerUpSpritesDown[powerUp];
			imageButtonPowerUp.GameplayEnabled = true;
		}
		else {
			imageButtonPowerUp.GameplayEnabled = false;
		}
		// Resets to the released state, which also hides both icons when the button has just been
		// hidden.
		SetButtonPowerUpPushed(false);
	}
	
	public void SetButtonPowerUpPushed(bool pushed) {
		// Reads FullyEnabled of the button frame, so the icons follow it: with the frame off,
		// neither icon shows regardless of pushed.
		if (!imageButtonPowerUp.FullyEnabled) {
			imageButtonPowerUpIcon.GameplayEnabled = false;
			imageButtonPowerUpIconDown.GameplayEnabled = false;
		}
		else {
			imageButtonPowerUpIcon.GameplayEnabled = !pushed;
			imageButtonPowerUpIconDown.GameplayEnabled = pushed;
		}
	}

	private string NitroProgressString(float p) {
		// For example, 0.347 becomes "35%".
		return (Mathf.RoundToInt(100 * p)).ToString() + "%";
	}
	
	private void InitNitro() {
		// Without nitro, or in autopilot mode, all four nitro widgets stay hidden.
		if (PlayerProfile.Current.CanUseNitro && !GameManager.Gameplay.AutopilotMode) {
			float progress = PlayerProfile.Current.CarSetup.GetProgress(CarProgress.Nitro);
			// The empty icon and the translated empty text replace the percentage only at exactly
			// zero.
			iconOutOfNitro.GameplayEnabled = progress == 0 ? true : false;
			progressNitro.Progress = progress;
			textNitro.Text = progress == 0 ? Multilanguage.Get("text_nitro_empty") : NitroProgressString(progress);
		}
		else {
			iconNitro.GameplayEnabled = false;
			iconOutOfNitro.GameplayEnabled = false;
			progressNitro.GameplayEnabled = false;
			textNitro.GameplayEnabled = false;
		}
	}

	public void UseNitro() {
		manager.StartCoroutine(NitroCoroutine());
	}
	
	/// <summary>
	/// Animates the display only: it reads the profile's nitro value but never writes it.
	/// </summary>
	private IEnumerator NitroCoroutine() {
		float timeStart = GameManager.GameTime;

		float initProgress = PlayerProfile.Current.CarSetup.GetProgress(CarProgress.Nitro);
		if (initProgress > 0.0f) {
			// Drains 0.1 over one second and stops at zero. For example, 0.35 goes to 0.25 and
			// shows 30% halfway through.
			float targetProgress = Mathf.Max(0.0f, initProgress - 0.1f);
			while (GameManager.GameTime - timeStart < 1.0f) {
				float t = (GameManager.GameTime - timeStart) / 1.0f;
				float p = initProgress * (1 - t) + targetProgress * t;
				progressNitro.Progress = p;
				textNitro.Text = NitroProgressString(p);
				yield return null;
			}
			
			iconOutOfNitro.GameplayEnabled = (targetProgress == 0);
			textNitro.Text = targetProgress == 0 ? Multilanguage.Get("text_nitro_empty") : NitroProgressString(targetProgress);
			// Restarting the timer adds a further one-second hold after the drain. With nothing to
			// drain, the hold counts from the coroutine's start.
			timeStart = GameManager.GameTime;
		}
		
		while (GameManager.GameTime - timeStart < 1.0f) {
			yield return null;
		}
		
		// The four widgets are registered as moving items with a right-side initial position and
		// reset together, then disabled half a second later.
		preset.AddMovingItem(iconNitro, GUIMovingItem.InitialPosition.Right, false);
		preset.AddMovingItem(iconOutOfNitro, GUIMovingItem.InitialPosition.Right, false);
		preset.AddMovingItem(progressNitro, GUIMovingItem.InitialPosition.Right, false);
		preset.AddMovingItem(textNitro, GUIMovingItem.InitialPosition.Right, false);
		preset.ResetMovingItem(iconNitro.ID, false);
		preset.ResetMovingItem(iconOutOfNitro.ID, false);
		preset.ResetMovingItem(progressNitro.ID, false);
		preset.ResetMovingItem(textNitro.ID, false);
		
		timeStart = GameManager.GameTime;
		while (GameManager.GameTime - timeStart < 0.5f) {
			yield return null;
		}
		preset.EnableGameplay(iconNitro.ID, false);
		preset.EnableGameplay(iconOutOfNitro.ID, false);
		preset.EnableGameplay(progressNitro.ID, false);
		preset.EnableGameplay(textNitro.ID, false);
		yield return null;
	}
	
	// Autopilot Button
	public void EnableAutopilotButton(bool enable) {
		imageAutopilot.GameplayEnabled = enable;
	}
	
	// Time
	public void SetTimeString(string timeString) {
		preset.SetText("ui_time", timeString);
	}
	
	// Job
	public void SetJobIcon(JobType jobType) {
		if (jobSprites.ContainsKey(jobType)) {
			// A job type without a sprite leaves the previous icon in place.
			preset.SetSprite("ui_job_icon", jobSprites[jobType]);
		}
	}
	
	public void SetJobFinishedIcon() {
		preset.SetSprite("ui_job_icon", "ui_job_finishLevel");
	}
	
	public void SetJobInfo(string jobInfo) {
		preset.SetText("ui_job_info", jobInfo);
	}
	
	// Console
	public void AddToConsole(string text) {
		// Each new line sits nextConsoleTextNumber line heights below the prototype. The group's
		// position is subtracted to give an offset relative to the group.
		Vector2 position = new Vector2(consoleTextPrototype.ScreenRect.x, consoleTextPrototype.ScreenRect.y + nextConsoleTextNumber * consoleTextHeight);
		IGUITextField textField = consoleTextPrototype.Clone(consoleTextPrototype.ID + nextConsoleTextNumber++);
		// The clone follows the group's current visibility.
		textField.FullyEnabled = consoleGroup.FullyEnabled;
		textField.Text = text;
		consoleGroup.Add(textField, position - new Vector2(consoleInitRect.x, consoleInitRect.y));
		consoleGroup.Update();
		consoleTextsTimes[textField] = GameManager.GameTime;
	}
	
	private IEnumerator ConsoleCoroutine() {
		while (true) {
			if (consoleGroup.ItemsCount > 0) {
				IGUITextField textField = consoleGroup.GetItem(0) as IGUITextField;
				// Lines retire strictly in the order they were added. A line whose two seconds
				// passed while an earlier line was retiring skips its wait.
				float timeStart = consoleTextsTimes[textField];
				while(GameManager.GameTime - timeStart < consoleTextDuration) {
					yield return null;
				}
				timeStart = GameManager.GameTime;
				while (GameManager.GameTime - timeStart < consoleBlinkTime) {
					// PingPong at speed 12 goes from 0 to 1 and back every 1/6 s. Values above 0.5
					// give alpha 0, so the line flashes about six times per second.
					textField.Alpha = Mathf.PingPong((GameManager.GameTime - timeStart) * consoleBlinkSpeed, 1) > 0.5f ? 0 : 1;
					yield return null;
				}
				consoleGroup.Remove(textField, true);
				consoleTextsTimes.Remove(textField);
				// Scrolling by one line height after each removal keeps pace with the ever-growing
				// offsets from AddToConsole.
				Vector2 initScroll = consoleGroup.Scroll;
				Vector2 targetScroll = initScroll + new Vector2(0, consoleTextHeight);
				timeStart = GameManager.GameTime;
				while(GameManager.GameTime - timeStart < consoleMoveTime) {
					consoleGroup.Scroll = Vector2.Lerp(initScroll, targetScroll, (GameManager.GameTime - timeStart) / consoleMoveTime);
					yield return null;
				}
				// Snaps to the exact target, because the last Lerp step usually stops short of 1.
				consoleGroup.Scroll = targetScroll;
			}
			yield return null;
		}
	}
}
