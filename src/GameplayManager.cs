/*
 * Runs one level session: Start applies the job (a debug job type can override it), adds the bomb
 * and ghost, removes collectables the job does not use, and finds the start and finish markers.
 * StartGameplay spawns the car and runs an optional camera intro, then a countdown; at zero,
 * CountingCallback enables control and sets GameplayStarted. Power-ups, tricks and the finish only
 * take effect while that flag is true. FinishGameplay downgrades a success the job conditions
 * reject, clears the flag, then shows stats, restarts from the checkpoint, or opens the restart
 * dialog. The autopilot flag and death count are static, so they persist when RestartGame reloads
 * the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Manages gameplay
/// </summary>
public class GameplayManager : MonoBehaviour
{
	#region Const/Readonly/Static variables

	/// <summary>
	/// Number of icon changes in a power-up shuffle; also the divisor that turns the iterations
	/// left into the fraction of the shuffle done.
	/// </summary>
	private const int powerUpIterations = 5;
	/// <summary>
	/// ShowAutopilotButton turns true once the static death count reaches this value.
	/// </summary>
	private const int deathsForAutopilot = 3;

	// restart the camera when gameplay start
	public const int START_GAMEPLAY_COUNTING = 3;
	// resume the game with a quick countdown, don't restart the camera
	public const int RESUME_GAMEPLAY_COUNTING = 1;
	#endregion

	#region Private variables

	// Power up that currently active
	private PowerUp currentPowerUp;
	// Power up that will be selected
	private PowerUp nextPowerUp;
	// How many times power sprite will be changed during the shuffling
	private int powerUpIterationsLeft;
	/// <summary>
	/// PowerUpIconShuffleCoroutine passes the fraction of the shuffle done to Lerp on this range to
	/// get the pause after each icon change.
	/// </summary>
	private Range powerUpShuffleTimer = new Range(0.035f, 0.1f);

	/// <summary>
	/// Tricks of the current combo, by type; only a successful FinishTrickCombo adds them to stats,
	/// and every combo end clears them.
	/// </summary>
	private Dictionary<TrickType, int> tricksCount = new Dictionary<TrickType, int>();
	/// <summary>
	/// Running autopilot trick counts for trick jobs; AddAutopilotTrick raises the stats count to
	/// at least this number.
	/// </summary>
	private Dictionary<TrickType, int> autopilotTricksCount = new Dictionary<TrickType, int>();
	/// <summary>
	/// ComboString joins these four entries with newlines.
	/// </summary>
	private string[] comboStrings = new
		string[] { string.Empty, string.Empty,
			string.Empty, string.Empty };

	[HideInInspector]
	public Job currentJob;

	// if it is race mode, it will be a ghost object
	[HideInInspector]
	public GameObject ghost;
	/// <summary>
	/// Set only when a ghost other than the player's car finishes; it turns a race Success into
	/// RaceLost.
	/// </summary>
	private bool ghostFinished;

	// progress used for race mode
	private Transform transformProgressStart;
	private Transform transformProgressEnd;

	// gui
	private GUIGameplay gui;
	/// <summary>
	/// Kept so DesisionAoutopilotFailedCallback can reopen the same dialog after the autopilot
	/// dialog closes.
	/// </summary>
	private GUIDialogBoxType restartDialogBoxType;

	[HideInInspector]
	public GameStats stats = new GameStats();
	[HideInInspector]
	public Achievements achievements = new Achievements();

	/// <summary>
	/// Gates power-ups, tricks, the time display and FinishGameplay; CountingCallback and the
	/// checkpoint restart set it, and FinishGameplay clears it.
	/// </summary>
	private bool gameplayStarted;
	private bool showingGameplayIntro;
	private bool powerUpActive;
	private bool useNitro;
	public GhostType ghostRecordType;

	/// <summary>
	/// Static, so autopilot and the death count outlive a level reload.
	/// </summary>
	private static bool autopilot = false;
	private static int deaths = 0;
	#endregion

	#region Debug properties

	/// <summary>
	/// Any value other than None makes Start replace the job's type and targets with fixed test
	/// values.
	/// </summary>
	public JobType debugJobType;
	/// <summary>
	/// ORed into AutopilotMode; the AutopilotMode setter never changes it.
	/// </summary>
	public bool debugAutopilot;

	#endregion

	#region Initialization

	private void Awake()
	{
		gui = GetComponent<GUIGameplay>();
		// Fetched in Awake so the job is available before Start reads or overrides it.
		currentJob = PlayerProfile.Current.Jobs.CurrentJob;
	}

	// Use this for initialization
	private void Start()
	{
		// A debug job type other than None overrides the profile job with fixed test targets.
		if (debugJobType != JobType.None)
		{
			currentJob.levelName     = Application.loadedLevelName;
			currentJob.type          = debugJobType;

			if (currentJob.type == JobType.Collect)
			{
				currentJob.collectableType = CollectableType.Chicken;
				currentJob.value = 1;
			}
			else if (currentJob.type == JobType.Trick)
			{
				currentJob.trickType = TrickType.BackFlip;
				currentJob.value     = 1;
			}
			else if (currentJob.type == JobType.Trick2)
			{
				currentJob.trickType = TrickType.BackFlip;
				currentJob.trickType2 = TrickType.FrontFlip;
				currentJob.value     = 3;
				currentJob.value2     = 3;
			}
		}
		else if (Application.isEditor)
		{
			// always use level name from the build
			// the job may be set via PlayerProfile
			currentJob.levelName     = Application.loadedLevelName;
		}
		// Runs after the job is final, because the bomb, ghost and collectable setup all depend on
		// the job type.
		InitBomb();
		InitGhost();
		InitCollectables();
		InitPlayerProgress();
	}

	#endregion

	#region Update

	// Update is called once per frame
	private void Update()
	{
		if (GameplayStarted) UpdateTimeString();
		UpdatePlayerProgress();
	}

	#endregion

	#region Nitro

	private void InitNitro()
	{
		useNitro = PlayerProfile.Current.CanUseNitro;
	}

	public void UseNitro()
	{
		if (useNitro)
		{
			useNitro = false;
			gui.UseNitro();
			if (!PlayerProfile.Current.CarSetup.OutOfNitro)
			{
				GameManager.Car.Nitro(1.5f,1.5f,1.0f, 2);
				PlayerProfile.Current.CarSetup[CarProgress.Nitro]--;
			}

			PlayerProfile.Current.CarSetup.Save();
		}
	}

	#endregion

	#region Gameplay

	private void InitBomb()
	{
		if (currentJob.type == JobType.NoDeath)
		{
			ZombieOne car = GameManager.Car;
			Transform point = SearchUtils.FindChildWithName(car.transform,"Bomb");
			GameManager.Data.CreateBomb(point);
		}
	}

	private void InitGhost()
	{
		if (Recorder.DataFileExists(GameplayGhostType))
		{
			Vector3 ghostPosition = GameObject.Find("StartCheckpoint").transform.position;
			// put ghost out of screen, start will be set by OnFirstShown
			ghostPosition.x = -10;
 
			if (GameplayGhostType == GhostType.Race)
			{
				CarSetup.CreateRandomGhost(ghostPosition, Quaternion.identity);
			}
			else
			{
				CarSetup.CreateDefaultGhost(ghostPosition, Quaternion.identity);
			}
		}
		else
		{
			Debug.Log("Cannot find ghost file: " + Recorder.GetDataFilename(GameplayGhostType,false));
		}
	}

	public void GhostFinished(GhostPlayer ghost)
	{
		// The player's car can also raise this, and that call must not count as the ghost winning.
		if (ghost.gameObject != GameManager.Car.gameObject)
		{
			ghostFinished = true;
		}
	}

	private void InitCollectables()
	{
		// Only Collect jobs keep collectable items; every other job destroys them here.
		if (currentJob.type == JobType.Collect)
		{
			// items are already created in level_CONFIGURE luanch scene
			return;
		}

		UnityEngine.Object[] objs = FindObjectsOfType(typeof(GetItem));
		foreach(GetItem item in objs)
		{
			if (item.itemType == ItemType.Collectable)
			{
				Destroy(item.gameObject);
			}
		}
	}

	private void InitPlayerProgress()
	{
		StartCheckpoint start = FindObjectOfType(typeof(StartCheckpoint)) as StartCheckpoint;
		if (start != null) transformProgressStart = start.transform;

		Stop stop = FindObjectOfType(typeof(Stop)) as Stop;
		if (stop != null) transformProgressEnd = stop.transform;
	}

	private void UpdatePlayerProgress()
	{
		// Without both markers, no progress is shown.
		if (transformProgressStart == null || transformProgressEnd == null) return;

		if (currentJob.type == JobType.Race)
		{
			// Progress is the share of the start-to-finish z distance covered. For example, with
			// start z 0, finish z 200 and the car at z 50, progress is 0.25; positions behind the
			// start clamp to 0 and positions past the finish clamp to 1.
			float finishZ = transformProgressEnd.position.z-transformProgressStart.position.z;

			float playerZ = GameManager.Car.Position.z;
			float playerProgress = Mathf.Clamp01((playerZ - transformProgressStart.position.z)/finishZ);

			// -1 tells the GUI there is no ghost to draw.
			float ghostProgress = ghost!=null ? Mathf.Clamp01((ghost.transform.position.z - transformProgressStart.position.z)/finishZ) : -1.0f;

			gui.SetPlayersProgress(playerProgress, ghostProgress);
		}
		else
		{
			float finishZ = transformProgressEnd.position.z - transformProgressStart.position.z;

			float playerZ = GameManager.Car.Position.z;
			float playerProgress = Mathf.Clamp01((playerZ - transformProgressStart.position.z)/finishZ);

			gui.SetPlayersProgress(playerProgress, -1.0f);
		}
	}

	private void UpdateTimeString()
	{
		// Race jobs get no elapsed-time text.
		if (currentJob.type != JobType.Race)
		{
			gui.SetTimeString(GameStats.TimeString(stats.CurrentGameplayTime));
		}
	}

	public bool GameplayStarted
	{
		set
		{
			gameplayStarted = value;
		}
		get
		{
			return gameplayStarted;
		}
	}

	public bool PowerUpActive
	{
		set
		{
			powerUpActive = value;
		}
		get
		{
			return powerUpActive;
		}
	}
	#endregion

	#region Gameplay Intro
	public void StartGameplay()
	{
		// The car spawns at the saved checkpoint; control stays off until the countdown reaches
		// zero.
		GameManager.CameraTarget = PlayerProfile.Current.CarSetup.CreateCar(GameState.checkpoint, Quaternion.identity).transform;

		GameManager.CameraScript.SetMode(CameraMode.Default, Speed.Slow);
		GameManager.ControlScript.Enable(false);
		StartCoroutine(StartGameplayCoroutine());

		GameAnalytics.LevelStarted(Application.loadedLevelName);
	}

	private IEnumerator StartGameplayCoroutine()
	{

		yield return new WaitForSeconds(0.01f);

		Vector3[] positions=null, targets=null;
		float[] moveTimes=null;

		// Without a camera path for the job, the intro is skipped and the countdown starts after
		// the one-second wait.
		if (CameraIntro.GetPath(currentJob.cameraPathID, ref positions, ref targets, ref moveTimes))
		{
			GameManager.CameraScript.ShowTransforms(positions, targets, moveTimes, CameraShowTransformsFinished);
			showingGameplayIntro = true;
			gui.ShowSkipCameraButton(true);

			// wait a while before adding a listener
			// so that intro can be skippable after small pause
			yield return new WaitForSeconds(0.8f);

			// Registered only after the pause, so a tap right at the start cannot skip the intro.
			FullScreenListener listener = new FullScreenListener(SkipIntroTapped);
			GameManager.InputManager.Register(listener);

			// FinishGameplayIntro ends this wait, either through a skip tap or when the camera
			// path finishes.
			while(showingGameplayIntro)
			{
				yield return null;
			}
			// Removed so later taps no longer reach SkipIntroTapped.
			GameManager.InputManager.Remove(listener);
		}

		yield return new WaitForSeconds(1.0f);

		gui.StartGameplay(currentJob, stats);
		// CountingCallback gets each count and acts only at zero.
		gui.StartCounting(CountingCallback, START_GAMEPLAY_COUNTING);

		yield return null;
	}

	public void ResumeWithCounting(int countingStart, bool fade)
	{
		if (fade) GameManager.GUIManager.Fade.Start(0,0.5f);
		gui.StartCounting(ResumeGameAfterCounting, countingStart);
	}

	/// <summary>
	/// Resumes only once the counter has gone below zero, after the last number.
	/// </summary>
	private void ResumeGameAfterCounting(int counting)
	{
		if (counting < 0)
		{
			GameManager.ResumeGame(false);
		}
	}

	private void SkipIntroTapped(MyTouch touch)
	{
		if (touch.phase == TouchPhase.Began)
		{
			GameManager.AudioManager.PlayGUISound("gui_default_click");
			FinishGameplayIntro(true);
		}
	}

	private Transform[] GetGameplayIntroTransforms()
	{
		List<Transform> transforms = new List<Transform>();
		if (currentJob.type == JobType.Collect)
		{
			UnityEngine.Object[] objs = FindObjectsOfType(typeof(GetItem));
			foreach(GetItem item in objs)
			{
				if (item.itemType == ItemType.Collectable)
				{
					transforms.Add(item.transform);
				}
			}
		}
		else
		{
			transforms.Add(transformProgressStart);
			transforms.Add(transformProgressEnd);
		}
		return transforms.ToArray();
	}

	public void FinishGameplayIntro(bool skipCamera)
	{
		// The guard makes a second call, such as the camera path finishing after a skip tap, do
		// nothing.
		if (showingGameplayIntro)
		{
			showingGameplayIntro = false;
			gui.ShowSkipCameraButton(false);
			if (skipCamera)
			{
				GameManager.CameraScript.SkipShowTransforms();
			}
		}
	}

	private void CameraShowTransformsFinished()
	{
		FinishGameplayIntro(false);
	}

	private void CountingCallback(int count)
	{
		if (count==0)
		{
			UnityEngine.Object[] gameObjs = FindObjectsOfType(typeof(GameObject));
			// when gameplay starts, objects should enable themself
			foreach(GameObject go in gameObjs)
			{
				// Every GameObject gets LoadOnStart; DontRequireReceiver keeps objects without
				// that method from raising errors.
				go.SendMessage("LoadOnStart", SendMessageOptions.DontRequireReceiver);
			}

			GameManager.ControlScript.Enable(true);

			// The steering tutorial shows only on the first tutorial level and not under
			// autopilot.
			if (Application.loadedLevelName == "level_TUTORIAL_1" && !AutopilotMode) ShowTutorial(GUITutorialType.Steerings, true);

			// gameplay started
			GameManager.Car.StartRace();

			// if we have nitro, use it
			InitNitro();

			// start recording
			if (RecordGhost)
			{
				// RecordGhost decides from the job type whether this run is recorded.
				GameManager.Car.StartRecorder(ghostRecordType);
			}

			UnityEngine.Object[] ghosts = FindObjectsOfType(typeof(GhostPlayer));
			foreach(GhostPlayer ghost in ghosts)
			{
				// Every ghost in the scene starts with the job's race offset.
				ghost.StartPlaying(currentJob.ghostRaceOffset);
			}

			GameManager.CameraScript.SetMode(CameraMode.Default, Speed.Medium);
			GameManager.CameraScript.SaveCamMode();

			// The stats clock starts in the same step that sets GameplayStarted, so the time
			// display and FinishGameplay only work after this point.
			stats.GameplayStarted();
			GameplayStarted = true;
		}
	}
	#endregion

	#region Events

	public void ItemCollected(GetItem item)
	{
		// Stats always count the item; the job info only refreshes for Collect jobs.
		stats.ItemCollected(item, currentJob);
		if (currentJob.type == JobType.Collect)
		{
			gui.UpdateJobInfo(currentJob, stats);
		}
	}

	/// <summary>
	/// Returns false before gameplay starts or while a power-up is active. With no power-up stored,
	/// it still returns true, but powerUpActive goes back to false. Otherwise powerUpActive stays
	/// true until something resets it through PowerUpActive or FinishGameplay.
	/// </summary>
	public bool ActivateCurrentPowerUp()
	{
		if (!GameplayStarted || powerUpActive)
		{
			return false;
		}

		powerUpActive = true;

		ZombieOne car = GameManager.Car;
		switch(currentPowerUp)
		{
			case PowerUp.FLY:
				car.Fly();
				break;
			case PowerUp.JUMP:
				car.Jump();
				break;
			case PowerUp.NITRO:
				car.Nitro(1.4f,1.4f,1.5f, 1);
				break;
			case PowerUp.JETPACK:
				car.JetPack();
				break;
			case PowerUp.NONE:
				powerUpActive = false;
				break;
		}

		// The power-up is used up whether or not one was stored.
		currentPowerUp = PowerUp.NONE;
		gui.SetButtonPowerUpIcon(PowerUp.NONE);
		return true;
	}

	public void SetPowerUp(PowerUp powerUp)
	{
		// Pickups before the start or after the finish are ignored.
		if (!GameplayStarted) return;

		if (powerUp == PowerUp.NONE)
		{
			nextPowerUp = currentPowerUp = PowerUp.NONE;
			powerUpIterationsLeft = 0;
			gui.SetPowerUpIcon(PowerUp.NONE);
			gui.SetButtonPowerUpIcon(PowerUp.NONE);
		}
		else
		{
			// Each pickup resets the shuffle length, so a pickup during a shuffle extends it and
			// changes its target without starting a second coroutine.
			powerUpIterationsLeft = powerUpIterations;

			if (nextPowerUp == PowerUp.NONE)
			{
				nextPowerUp = powerUp;
				StartCoroutine(PowerUpIconShuffleCoroutine());
			}
			else
			{
				nextPowerUp = powerUp;
			}
		}
	}

	private IEnumerator PowerUpIconShuffleCoroutine()
	{
		// Each pass avoids the icon just shown, so the icon always changes.
		PowerUp currentPowerUpIcon = PowerUp.NONE;
		// shuffle power up icon
		while(powerUpIterationsLeft > 1)
		{
			List<PowerUp> possiblePowerUps = new List<PowerUp>();
			// Index 0 is skipped so NONE is never shown; TOTAL is the exclusive end.
			for(int i=1; i < (int)PowerUp.TOTAL; i++)
			{
				PowerUp pu = (PowerUp)i;
				// On the last pass the target power-up is also excluded, so the final reveal is a
				// visible change.
				if (powerUpIterationsLeft > 2)
				{
					if ( pu != currentPowerUpIcon ) possiblePowerUps.Add(pu);
				}
				else
				{
					if ( pu != currentPowerUpIcon && pu != nextPowerUp ) possiblePowerUps.Add(pu);
				}
			}

			// The list can be empty only if there are too few power-up kinds; the icon then stays
			// as it is.
			if (possiblePowerUps.Count>0)
			{
				currentPowerUpIcon = possiblePowerUps[UnityEngine.Random.Range(0,possiblePowerUps.Count)];
				gui.SetPowerUpIcon(currentPowerUpIcon);
			}

			if (!GameManager.Paused)
			{
				powerUpIterationsLeft--;
			}

			yield return new WaitForSeconds(
				powerUpShuffleTimer.Lerp(1.0f - (float)powerUpIterationsLeft/powerUpIterations));
		}

		// Shows the target for half a second, then moves it onto the button and clears the shuffle
		// icon.
		gui.SetPowerUpIcon(nextPowerUp);
		yield return new WaitForSeconds(0.5f);

		powerUpIterationsLeft = 0;
		gui.SetButtonPowerUpIcon(nextPowerUp);
		gui.SetPowerUpIcon(PowerUp.NONE);

		// nextPowerUp returns to NONE here, so the next pickup starts a new coroutine.
		currentPowerUp = nextPowerUp;
		nextPowerUp = PowerUp.NONE;

		ShowPowerUpTutorial(currentPowerUp);

		yield return null;
	}

	private void ShowPowerUpTutorial(PowerUp powerUp)
	{
		ProfileFlags flag = ProfileFlags.Total;
		GUITutorialType tutorial = GUITutorialType.None;

		switch(powerUp)
		{
			case PowerUp.NITRO:
				flag = ProfileFlags.TutorialNitroShown;
				tutorial = GUITutorialType.PowerUpNitro;
				break;
			case PowerUp.JUMP:
				flag = ProfileFlags.TutorialJumpShown;
				tutorial = GUITutorialType.PowerUpJump;
				break;
			case PowerUp.FLY:
				flag = ProfileFlags.TutorialFlyShown;
				tutorial = GUITutorialType.PowerUpFly;
				break;
			case PowerUp.JETPACK:
				flag = ProfileFlags.TutorialJetpackShown;
				tutorial = GUITutorialType.PowerUpJetpack;
				break;
			default:
				return;
		}

		// The flag is saved before showing, so each power-up tutorial appears only once per
		// profile.
		if (!PlayerProfile.Current.GetFlag(flag))
		{
			PlayerProfile.Current.SetFlag(flag,true);
			ShowTutorial(tutorial, true);
		}
	}

	public void AddTrick(TrickType trickType, int trickCount)
	{
		if (AutopilotMode)
		{
			// Under autopilot, trick jobs count tricks through AddAutopilotTrick instead.
			if (currentJob.type==JobType.Trick || currentJob.type==JobType.Trick2) return;
		}

		if (!gameplayStarted) return;

		TrickDescriptor descriptor = GameManager.Data.GetTrick(trickType);
		// Trick types without a descriptor are not counted.
		if (descriptor!=null)
		{
			if	(tricksCount.ContainsKey(trickType))
			{
				tricksCount[trickType] += trickCount;
			}
			else
			{
				tricksCount[trickType] = trickCount;
			}

			// AddComboString uses only the message; both counts are ignored.
			AddComboString(Multilanguage.Get(descriptor.translate),trickCount,tricksCount[trickType]);

			// Flips are written into the recording only when this run records an autopilot ghost.
			if (ghostRecordType == GhostType.Autopilot)
			{
				if (trickType == TrickType.FrontFlip)
				{
					GameManager.Car.RecordEvent(GhostEventType.FRONT_FLIP);
				}
				else if (trickType == TrickType.BackFlip)
				{
					GameManager.Car.RecordEvent(GhostEventType.BACK_FLIP);
				}
			}
		}
	}

	public void AddTrick(TrickType trickType)
	{
		AddTrick(trickType,1);
	}

	public void AddAutopilotTrick(TrickType trickType)
	{
		if (currentJob.type != JobType.Trick && currentJob.type != JobType.Trick2) return;

		if	(autopilotTricksCount.ContainsKey(trickType))
		{
			autopilotTricksCount[trickType]++;
		}
		else
		{
			autopilotTricksCount[trickType] = 1;
		}

		// Raises the stats count to the autopilot count. For example, with 2 backflips in stats
		// and an autopilot count of 3, one is added; if stats already has 4, nothing changes.
		while(stats.GetTricksCount(trickType) < autopilotTricksCount[trickType])
		{
			stats.AddTrickCount(trickType, 1);
		}

		gui.UpdateJobInfo(currentJob, stats);

	}

	public void FinishTrickCombo(bool success)
	{
		// An empty combo shows no message and changes nothing.
		if (tricksCount.Count==0) return;

		if (success)
		{
			// let the player know that combo has been finished succesfully
			AddComboString(Multilanguage.Get("text_combo_succcess"));
			// save the number of performed tricks
			foreach(var pair in tricksCount)
			{
				stats.AddTrickCount(pair.Key,pair.Value);
			}

			// give the player nitro for successfully finished combo!
			GameManager.Car.Nitro(1.2f,1.2f,1.0f,0);

			if (currentJob.type == JobType.Trick || currentJob.type == JobType.Trick2)
			{
				gui.UpdateJobInfo(currentJob, stats);
			}

		}
		else if (tricksCount.Count>0)
		{
			// combo has failed even if some tricks have been performed
			AddComboString(Multilanguage.Get("text_combo_fail"));
		}

		// Cleared on both outcomes, so a failed combo adds nothing to stats.
		tricksCount.Clear();
	}

	// add name of the Trick if it is necessary
	public void AddComboString(string message, int trickCount, int trickTotalCount)
	{
		// Empty messages never reach the console.
		if (message == string.Empty) return;
		gui.AddToConsole(message);
	}

	public void AddComboString(string message)
	{
		AddComboString(message, 0, 0);
	}

	public string ComboString
	{
		get
		{
			// Entries are joined with newlines between them and none at the end; four empty
			// entries give three newlines.
			string text = string.Empty;
			for(int i=0; i<comboStrings.Length; i++)
			{
				if (i < comboStrings.Length-1)
				{
					text+= comboStrings[i]+Environment.NewLine;
				}
				else
				{
					text+= comboStrings[i];
				}

			}
			return text;
		}
	}
	#endregion

	#region Finish

	public void FinishGameplay(GameplayFinishType finishType)
	{
		// Ignored unless gameplay is running, so repeated finish calls have no effect.
		if (!GameplayStarted) return;

		// Every finish turns autopilot off, which also stops it on the car.
		AutopilotMode = false;

		if (finishType == GameplayFinishType.Success)
		{
			if (currentJob.type == JobType.Race && ghostFinished)
			{
				// this is a race and ghost has finished the race already
				finishType = GameplayFinishType.RaceLost;
			}
			else if (currentJob.type == JobType.Collect && !currentJob.AreConditionsFulfilled(stats))
			{
				finishType = GameplayFinishType.ItemsNotCollected;
			}
			else if (currentJob.type == JobType.Trick || currentJob.type == JobType.Trick2)
			{
				if (!currentJob.AreConditionsFulfilled(stats))
				{
					finishType = GameplayFinishType.TricksNotPerformed;
				}
			}
		}

		// Stats see the final result, after the race, collect and trick checks may have downgraded
		// a success.
		stats.GameplayFinished(finishType==GameplayFinishType.Success, currentJob);
		// Must run before GameplayStarted is cleared, because SetPowerUp ignores calls once it is
		// false.
		SetPowerUp(PowerUp.NONE);
		powerUpActive = false;
		GameplayStarted = false;

		if (finishType == GameplayFinishType.Success)
		{
			// A success resets the death count that unlocks the autopilot button.
			deaths = 0;

			PlayerProfile.Current.Jobs.GameplayFinished(currentJob, stats);

			GameManager.Car.Drive(DriveMode.STOP);

			GameManager.CameraScript.SetMode(CameraMode.Stop,Speed.Fast);
			GameManager.ControlScript.Enable(false);

			GameManager.Car.StopRecorder(true);

			StartCoroutine(ShowStatsCoroutine());

			GameAnalytics.Success(stats.CurrentGameplayTime, currentJob.GetStarsCount(stats.CurrentGameplayTime));
		}
		else if (finishType == GameplayFinishType.CarDestroyed)
		{
			// Counted before the restart, so RestartCheckpointCoroutine sees the new total when it
			// decides whether to show the autopilot button.
			deaths++;
			FinishTrickCombo(false);
			// NoDeath jobs fail on the first crash; other jobs restart from the checkpoint.
			if (currentJob.type == JobType.NoDeath)
			{
				GameManager.Car.Activate(false);
				ShowRestartLevelDialog(GUIDialogBoxType.CarDestroyed);
				GameAnalytics.Fail(stats.CurrentGameplayTime);
			}
			else
			{
				StartCoroutine(RestartCheckpointCoroutine());
			}
		}
		else if (finishType == GameplayFinishType.OutOfTime)
		{
			GameAnalytics.Fail(stats.CurrentGameplayTime);
			ShowRestartLevelDialog(GUIDialogBoxType.OutOfTime);
		}
		else if (finishType == GameplayFinishType.RaceLost)
		{
			GameAnalytics.Fail(stats.CurrentGameplayTime);
			ShowRestartLevelDialog(GUIDialogBoxType.RaceLost);
		}
		else if (finishType == GameplayFinishType.ItemsNotCollected)
		{
			GameAnalytics.Fail(stats.CurrentGameplayTime);
			ShowRestartLevelDialog(GUIDialogBoxType.ItemsNotCollected);
		}
		else if (finishType == GameplayFinishType.TricksNotPerformed)
		{
			GameAnalytics.Fail(stats.CurrentGameplayTime);
			ShowRestartLevelDialog(GUIDialogBoxType.TricksNotPerformed);
		}
	}

	private IEnumerator ShowStatsCoroutine()
	{
		gui.HideCurrentPreset();

		yield return new WaitForSeconds(1.0f);
		GameManager.Car.SaveRecord();
		GUIStats.Show(Application.loadedLevelName, "menu_select_level",stats,currentJob);
		yield return null;
	}

	private void ShowRestartLevelDialog(GUIDialogBoxType dialogBoxType)
	{
		// Stored for when the autopilot dialog closes and the decision dialog has to reappear.
		restartDialogBoxType = dialogBoxType;
		gui.HideCurrentPreset();

		GUIDialogBox.ShowDecisionAutopilotDialog(dialogBoxType, RestartDialogCallback);
	}

	private void RestartDialogCallback(GUIDialogBoxResult res)
	{
		// Yes reloads the level, Autopilot opens the autopilot dialog, and any other answer
		// returns to the level menu.
		if (res == GUIDialogBoxResult.Yes)
		{
			RestartGame();
		}
		else if (res == GUIDialogBoxResult.Autopilot)
		{
			gui.ShowAutopilotDialog(DesisionAoutopilotFailedCallback);
		}
		else
		{
			QuitToLevelMenu();
		}
	}

	private void DesisionAoutopilotFailedCallback()
	{
		gui.SwitchPreset("");
		GUIDialogBox.ShowDecisionAutopilotDialog(restartDialogBoxType, RestartDialogCallback);
	}

	private IEnumerator RestartCheckpointCoroutine()
	{
		GameManager.Car.Activate(false);
		GameManager.Car.SetPower(DriveMode.STOP);

		// Waits for the car to be destroyed, then fades out for 0.25 s before moving it, so the
		// jump is hidden.
		yield return new WaitForSeconds(0.5f); // wait while car will be destroyed
		GameManager.CameraEffects.Fade.FadeOut(0.25f);

		yield return new WaitForSeconds(0.25f);

		GameManager.CameraScript.SetMode(GameState.cameraMode,GameState.cameraSpeed);
		GameManager.Car.MoveToPosition(GameState.checkpoint);

		// Every object gets LoadOnCheckpoint so it can restore its own checkpoint state; objects
		// without it are skipped.
		foreach(GameObject go in FindObjectsOfType(typeof(GameObject)))
		{
			go.SendMessage("LoadOnCheckpoint",SendMessageOptions.DontRequireReceiver);
		}

		GameManager.Car.Activate(true);
		GameManager.CameraEffects.Fade.FadeIn(0.25f);

		gui.EnableAutopilotButton(ShowAutopilotButton);

		// The stats restart and GameplayStarted is set again, reopening the gates that
		// FinishGameplay closed.
		stats.RestartGameplay();
		GameplayStarted = true;

		yield return new WaitForSeconds(0.25f);
	}

	public void RestartGame()
	{
		// The death count is kept, so crashes add up across reloads until the autopilot button
		// appears.
		AutopilotMode = false;
		GameManager.LoadLevel(Application.loadedLevelName);
	}

	public void QuitToMenu()
	{
		AutopilotMode = false;
		deaths = 0;
		GameManager.LoadLevel("main_menu");
	}

	public void QuitToLevelMenu()
	{
		AutopilotMode = false;
		deaths = 0;
		GUISelectJob.SelectCurrentJob(currentJob);
		GameManager.LoadLevel("menu_select_level");
	}
	#endregion

	#region Tutorial
	public void ShowTutorial(GUITutorialType tutorialType, bool hideGameplayGUI)
	{
		// Pauses the game; TutorialFinished resumes it after a one-step countdown.
		GameManager.PauseGame(true);
		if (hideGameplayGUI) gui.HideCurrentPreset();
		GUITutorial.Show(tutorialType,TutorialFinished);
	}

	public void TutorialFinished()
	{
		gui.ShowCurrentPreset();
		ResumeWithCounting(RESUME_GAMEPLAY_COUNTING, true);
	}
	#endregion

	#region Properties

	public GhostType GameplayGhostType
	{
		get
		{
			// Race jobs use the race ghost file; every other job uses the default one.
			if (currentJob.type == JobType.Race) return GhostType.Race;
			return GhostType.Default;
		}
	}

	private bool RecordGhost
	{
		get
		{
			// Race runs are recorded only when the record type is Race or Autopilot; all other
			// jobs always record.
			switch(currentJob.type)
			{
				case JobType.Race:
					return (ghostRecordType == GhostType.Race || ghostRecordType == GhostType.Autopilot);
			}
			return true;
		}
	}

	public bool AutopilotMode
	{
		get
		{
			return autopilot || debugAutopilot;
		}

		set
		{
			// Side effects run only when the value actually changes. Turning autopilot on resets
			// deaths; turning it off stops autopilot on the car.
			if (autopilot != value)
			{
				autopilot = value;
				if (autopilot)
				{
					deaths = 0;
				}
				else
				{
					GameManager.Car.SetAutopilot(false);
				}
			}
		}
	}

	public bool ShowAutopilotButton
	{
		get
		{
			return deaths >= deathsForAutopilot;
		}
	}

	#endregion
}
