/*
 * Drives the gameplay level through Session scripts. Each test starts a job on its level, waits
 * through the intro and the count, then moves the car onto named objects, presses HUD items or
 * holds keys. It then checks the shown GUI, the profile and the saved prefs. StartJob, Go and
 * GoFarm build on one another and fix the timing every test relies on: 1.1 s for the fade and
 * loading, 1 s before the count, 3 s of count, and a tap at 240 160 to skip an intro path. Each
 * test disposes its Session through using, and expects an empty Item for anything not on screen.
 */
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// Playing a job on the gameplay level (the intro and count, pickups, checkpoints and
/// crashes, the finish and each job type's rule, pause, the steering).
/// </summary>
public class GameplayTests
{
	/// <summary>
	/// The name the spawned car instance carries in the scene, which the move commands use to find
	/// it.
	/// </summary>
	const string Car = "Car_01(Clone)";

	// Jobs by their sorted index (Game.cs): 0 TimeTrial level_TUTORIAL_1, 1 Collect level_farm (3
	// chickens, intro path), 2 Race level_hills, 3 Trick level_quarry, 4 NoDeath level_bridge,
	// 7 Trick2 level_ramps.
	static Job SortedJob(int index)
	{
		// The numbers in the comment above hold only as long as this sorted list keeps its order.
		return GameManager.Data.SortedJobs[index];
	}

	// Starts the job as GUISelectJob.StartSelectedJob does: the job index in the profile, then its
	// level (through the fade and the loading screen).
	static Session StartJob(int index, int car = 1)
	{
		// Opens on the job list level and lets it run 0.1 s before the profile is changed.
		Session s = new Session("menu_select_level");
		s.Run("wait 0.1");
		PlayerProfile.Current.CurrentCar = car;
		PlayerProfile.Current.Jobs.CurrentJobIndex = index;
		// Saving here puts the car and the job index in the prefs before the level loads.
		PlayerProfile.Current.Save();
		GameManager.LoadLevel(SortedJob(index).levelName);
		// 1.1 s covers the fade out and the loading screen, so the returned session stands at the
		// start of the job's level.
		s.Run("wait 1.1");
		return s;
	}

	// A job without an intro path: the count starts 1 s after the level, "go" 3 s later.
	static Session Go(int index)
	{
		Session s = StartJob(index);
		// 4.5 s: the count begins at 1 s and shows go at 4 s, so the car has half a second of play
		// when the test takes over.
		s.Run("wait 4.5");
		return s;
	}

	// Level_farm: a tap skips the intro, then the count; half a second after "go".
	static Session GoFarm()
	{
		Session s = StartJob(1);
		// The first wait puts the intro on screen, the tap skips it, and 4.5 s then covers the
		// count as in Go.
		s.Run("wait 1", "tap 240 160", "wait 4.5");
		return s;
	}

	[Fact]
	public void AJobStartsWithItsIntroThatATapSkipsThenCountsDownToTheHud()
	{
		using (Session s = StartJob(1))
		{
			// Timeline from the level's start: the intro at 1 s, the tap, then 0.5 s later the
			// skip; 1.5 s after the tap the count shows 3, and 4.5 s after it the HUD shows GO.
			string intro = s.Run("wait 1", "show");
			string skipped = s.Run("tap 240 160", "wait 0.5", "show");
			string counting = s.Run("wait 1", "show");
			string hud = s.Run("wait 3", "show");

			Assert.EndsWith("\"Farm\"", Item(intro, "intro_title"));
			Assert.Contains("Collect 3 chickens on your way to the finish.", Item(intro, "intro_info"));
			Assert.EndsWith("\"Tap to skip\"", Item(intro, "counting_skipButton"));
			// Half a second after the tap the skip button is no longer on screen.
			Assert.Equal("", Item(skipped, "counting_skipButton"));
			Assert.EndsWith("\"3\"", Item(counting, "text_counting"));
			Assert.Contains("preset gameplay_buttons1", hud);
			Assert.EndsWith("\"GO!\"", Item(hud, "text_counting"));
			Assert.EndsWith("\"00:00\"", Item(hud, "ui_time"));
			Assert.EndsWith("\"chickens: 0/3\"", Item(hud, "ui_job_info"));
			Assert.EndsWith("sprite ui_job_collect", Item(hud, "ui_job_icon"));
			Assert.NotEqual("", Item(hud, "ui_progress_p1"));
			// Both flags show that play has begun and that the car takes input.
			Assert.True(GameManager.Gameplay.GameplayStarted);
			Assert.True(GameManager.ControlScript.enabled);
		}
	}

	[Fact]
	public void AScrewIsSavedAtOnceAndACollectableOfTheJobsKindCounts()
	{
		using (Session s = GoFarm())
		{
			string start = s.Run("show");
			// Each move is followed by 0.1 s so the pickup can register before the next step.
			string hud = s.Run("move " + Car + " Chicken3", "wait 0.1", "show");
			s.Run("move " + Car + " Screw", "wait 0.1");
			// The screw is in the profile and in the prefs with no save call made by the test.
			Assert.Equal(1, PlayerProfile.Current.Screws);
			Assert.Contains("DP_1_Screws = 1", Engine.Prefs);

			Assert.EndsWith("\"chickens: 1/3\"", Item(hud, "ui_job_info"));
			Assert.Equal(1, GameManager.Gameplay.stats.Collectables);
			// One chicken gives 10 points in the run's stats.
			Assert.Equal(10, GameManager.Gameplay.stats.Score);
			Assert.Null(GameObject.Find("Chicken3"));
			// The chicken's radar marker, shown while it was off screen, goes with it.
			Assert.NotEqual("", Item(start, "radar3"));
			Assert.Equal("", Item(hud, "radar3"));
		}
	}

	[Fact]
	public void ACrashFadesBackToTheLastCheckpointAndTheThirdOffersTheAutopilot()
	{
		using (Session s = GoFarm())
		{
			// Checkpoint first, then the barrel; 0.7 s after the crash the screen is fading and
			// the car still sits where it crashed, at z 90.
			s.Run("move " + Car + " Checkpoint", "wait 0.1", "move " + Car + " Barrel", "wait 0.7");
			Assert.InRange(GameManager.CameraScript.Plane.Alpha, 0.5f, 1f);
			Assert.Equal(90f, GameManager.Car.Position.z);
			// One second later the fade is over, the car stands at the checkpoint (0, 0, 70), play
			// goes on, and a single crash brings no autopilot button.
			string first = s.Run("wait 1", "show");
			Assert.Equal(0f, GameManager.CameraScript.Plane.Alpha);
			Assert.Equal(new Vector3(0f, 0f, 70f), GameManager.Car.Position);
			Assert.True(GameManager.Gameplay.GameplayStarted);
			Assert.Equal("", Item(first, "ui_bt_autopilot"));

			// Each key d crashes the car again, and 1.5 s lets its fade back finish; the third
			// crash in all shows the autopilot button.
			string third = s.Run("key d", "wait 1.5", "key d", "wait 1.5", "show");
			Assert.EndsWith("button", Item(third, "ui_bt_autopilot"));
		}
	}

	[Fact]
	public void TheFinishSavesTheJobAndHandsTheResultsToTheStatsLevel()
	{
		using (Session s = GoFarm())
		{
			Job job = SortedJob(1);
			// All three chickens and a screw, then Stop, which is the finish; the 3 s wait lets
			// the stats level load.
			string output = s.Run("move " + Car + " Screw", "wait 0.1", "move " + Car + " Chicken1", "wait 0.1",
				"move " + Car + " Chicken2", "wait 0.1", "move " + Car + " Chicken3", "wait 1.5", "move " + Car + " Stop", "wait 3");

			// 2 s: 50 for the job, (60 - 2) for the time left, 3 chickens and a screw at 5 each.
			JobInfo info = PlayerProfile.Current.Jobs.GetJobInfo(job);
			Assert.True(info.IsFinished);
			Assert.Equal(2, info.BestTime);
			Assert.Equal(128, info.BestScore);
			Assert.Contains("DP_1_level_farm_Collect_Finished = 1", Engine.Prefs);
			Assert.Contains("LoadLevel: stats", output);

			// The results, skipped: the run's stars, time and score; then on to the job list.
			string results = s.Run("wait 1", "press stats_bt_next", "wait 5", "show", "press stats_bt_next_level", "wait 1.5");
			Assert.Contains("\"Farm completed\"", results);
			// The XP awarded equals the run's score of 128.
			Assert.Contains("\"128 XP\"", results);
			Assert.Contains("\"3 stars\"", results);
			Assert.Contains("\"Time: 00:02  Score: 128\"", results);
			Assert.Contains("LoadLevel: menu_select_level", results);
		}
	}

	[Fact]
	public void ATimeTrialGivesStarsByItsTime()
	{
		using (Session s = Go(0))
		{
			// The steering tutorial of level_TUTORIAL_1 first: a tap after a second closes it.
			s.Run("wait 1", "tap 240 160", "wait 2.5", "wait 25", "move " + Car + " Stop", "wait 1");

			JobInfo info = PlayerProfile.Current.Jobs.GetJobInfo(SortedJob(0));
			Assert.Equal(25, info.BestTime);
			// 25 s falls short of the 3-star time of 20 s, which gives 2 stars.
			Assert.Equal(2, SortedJob(0).GetStarsCount(info.BestTime));

			// Short of 3 stars, the results show the time for 3.
			string results = s.Run("wait 3", "press stats_bt_next", "wait 5", "show");
			Assert.Contains("\"2 stars\"", results);
			Assert.Contains("\"Time for 3 stars: 00:20\"", results);
		}
	}

	[Fact]
	public void ACollectJobShortOfItsCountAsksToRestartAndYesReloads()
	{
		using (Session s = GoFarm())
		{
			// One chicken of three, then the finish: the run ends in a dialog instead of the stats
			// level.
			string dialog = s.Run("move " + Car + " Chicken1", "wait 0.1", "move " + Car + " Stop", "wait 1", "show");
			// The dialog's yes button, dialog_autopilot_yes, restarts the level here.
			string yes = s.Run("press dialog_autopilot_yes", "wait 2");

			Assert.EndsWith("\"Items not collected\"", Item(dialog, "info_title1"));
			Assert.Contains("play gui_bad_news", dialog);
			Assert.False(PlayerProfile.Current.Jobs.GetJobInfo(SortedJob(1)).IsFinished);
			Assert.Contains("LoadLevel: level_farm", yes);
		}
	}

	[Fact]
	public void ATrickJobShortOfItsTricksFailsAndNoGoesToTheJobList()
	{
		using (Session s = Go(3))
		{
			// Reaching the finish with no tricks done fails the job.
			string dialog = s.Run("move " + Car + " Stop", "wait 1", "show");
			string no = s.Run("press dialog_autopilot_no", "wait 3", "show");

			Assert.EndsWith("\"Tricks not performed\"", Item(dialog, "info_title1"));
			Assert.Contains("LoadLevel: menu_select_level", no);
			// The job list opens on the job's own stage, Quarry.
			Assert.EndsWith("\"Quarry\"", Item(no, "mm_stage_StageName"));
		}
	}

	[Fact]
	public void ATrick2JobShortOfItsTricksFailsAndAutopilotOffersTheAutopilot()
	{
		using (Session s = Go(7))
		{
			// One front flip, added straight to the run's stats, is still short of the job's
			// tricks.
			GameManager.Gameplay.stats.AddTrickCount(TrickType.FrontFlip, 1);
			string dialog = s.Run("move " + Car + " Stop", "wait 1", "show");
			// The autopilot offer shows its price of 200 against the profile's 0 coins.
			string offer = s.Run("press dialog_autopilot", "wait 1", "show");
			// Declining the autopilot returns to the same failure dialog.
			string again = s.Run("press autoplay_no", "wait 1", "show");

			Assert.EndsWith("\"Tricks not performed\"", Item(dialog, "info_title1"));
			Assert.Contains("preset autopilot", offer);
			Assert.EndsWith("\"200\"", Item(offer, "autoplay_price"));
			Assert.EndsWith("\"0\"", Item(offer, "toolbar_info_coins"));
			Assert.EndsWith("\"Tricks not performed\"", Item(again, "info_title1"));
		}
	}

	[Fact]
	public void ANoDeathJobCarriesTheBombAndEndsAtTheFirstCrash()
	{
		using (Session s = Go(4))
		{
			// The bomb sits under a child of the car named Bomb.
			Assert.NotNull(GameManager.Car.transform.Find("Bomb").GetComponentInChildren<Bomb>());
			// Unlike the crash on the farm there is no fade back: play stops and the car stays at
			// the barrel, z 90.
			string dialog = s.Run("move " + Car + " Barrel", "wait 2", "show");

			Assert.EndsWith("\"Car destroyed\"", Item(dialog, "info_title1"));
			Assert.False(GameManager.Gameplay.GameplayStarted);
			Assert.Equal(90f, GameManager.Car.Position.z);
		}
	}

	[Fact]
	public void ARaceIsLostWhenTheShippedRaceGhostFinishesFirst()
	{
		using (Session s = Go(2))
		{
			// The game's race ghost of level_hills finishes 34.56 s after go.
			string race = s.Run("wait 34.5", "move " + Car + " Stop", "wait 1", "show");
			Assert.NotNull(GameManager.Gameplay.ghost);
			Assert.EndsWith("\"Race lost\"", Item(race, "info_title1"));
		}
	}

	[Fact]
	public void ThePauseButtonStopsTheGameAndResumeCountsDownAndGoesOn()
	{
		using (Session s = GoFarm())
		{
			string pause = s.Run("press ui_bt_pause", "wait 0.5", "show");
			float time = GameManager.GameTime;
			string toggles = s.Run("press pause_sound", "wait 0.5", "press pause_music", "wait 0.5", "show");
			// Game time stays frozen across the toggle presses while the game is paused.
			Assert.Equal(time, GameManager.GameTime);
			// The car's body is made kinematic, so it cannot move during the pause.
			Assert.True(GameManager.Car.rigidbody.isKinematic);
			Assert.Contains("preset pause", pause);
			Assert.EndsWith("sprite pause_sound_off", Item(toggles, "pause_sound"));
			Assert.EndsWith("sprite pause_music_off", Item(toggles, "pause_music"));

			string resume = s.Run("press pause_resume", "wait 0.5", "show");
			// Resume runs a short count: 0.5 s in, it shows 1 and the game is still paused; 2 s
			// later play goes on with the clock running.
			Assert.EndsWith("\"1\"", Item(resume, "text_counting"));
			Assert.True(GameManager.Paused);
			s.Run("wait 2");
			Assert.False(GameManager.Paused);
			Assert.True(GameManager.GameTime > time);
			// Both toggles were written to the prefs.
			Assert.Contains("DP_1_UseSound = 0", Engine.Prefs);
			Assert.Contains("DP_1_MusicVolume = 0", Engine.Prefs);
		}
	}

	[Fact]
	public void APauseAskedForBeforeTheLevelStartsHoldsUntilResumedAndNotIntoTheNextRun()
	{
		using (Session s = new Session("menu_select_level"))
		{
			s.Run("wait 0.1");
			GameManager.LoadLevel("level_farm");
			// Polls in 0.02 s steps so the test acts within the first frames of the new level.
			while (Application.loadedLevelName != "level_farm")
			{
				s.Run("wait 0.02");
			}
			// As a script of the level would, before the game manager's Start.
			GameManager.PauseGame(false);
			s.Run("wait 1");
			// The pause asked for early still holds 1 s later, after the level has started.
			Assert.True(GameManager.Paused);
			Assert.True(GameManager.Car.rigidbody.isKinematic);
			GameManager.ResumeGame(false);
			s.Run("wait 0.1");
			Assert.False(GameManager.Paused);
			Assert.False(GameManager.Car.rigidbody.isKinematic);

			// A restart must not carry the earlier pause into the new run: 1.1 s after it the car
			// is not kinematic.
			GameManager.Gameplay.RestartGame();
			s.Run("wait 1.1");
			Assert.False(GameManager.Car.rigidbody.isKinematic);
		}
	}

	[Fact]
	public void EscapePausesRestartReloadsAndMenuGoesToTheJobListOnThatJob()
	{
		using (Session s = GoFarm())
		{
			string pause = s.Run("key escape", "wait 0.5", "show");
			Assert.Contains("preset pause", pause);
			Assert.True(GameManager.Paused);
			// Restart from the pause menu reloads the farm.
			string restart = s.Run("press pause_restart", "wait 2");
			Assert.Contains("LoadLevel: level_farm", restart);

			// On the reloaded farm the intro is skipped again and 5 s clears the count; escape
			// then opens the pause menu, and its menu button goes to the job list on Farm.
			string menu = s.Run("wait 1", "tap 240 160", "wait 5", "key escape", "wait 0.5", "press pause_menu", "wait 3", "show");
			Assert.Contains("LoadLevel: menu_select_level", menu);
			Assert.EndsWith("\"Farm\"", Item(menu, "mm_stage_StageName"));
		}
	}

	[Fact]
	public void ACarOnItsBodyWithItsWheelsInTheAirGetsOneKickUp()
	{
		using (Session s = GoFarm())
		{
			// A rock under the body while the wheels stand on the ground; then the car and the rock
			// off the ground.
			s.Run("add Collider Rock", "move Rock " + Car, "wait 3", "move " + Car + " RelocatorTarget", "move Rock " + Car, "wait 0.04");
			float kick = GameManager.Car.rigidbody.velocity.y;
			Assert.True(kick > 0f);
			s.Run("wait 0.2");
			// 0.2 s later the vertical speed still has the same value, so no second kick was
			// added.
			Assert.Equal(kick, GameManager.Car.rigidbody.velocity.y);
		}
	}

	[Fact]
	public void ThePedalsAndTurboDriveTheCarAndTheControlTypePicksTheHud()
	{
		using (Session s = StartJob(3, 9))
		{
			ZombieOne car = GameManager.Car;
			Transform wheel = car[CarPart.Wheels].transform;
			// Each pedal is held for 1 s: half a second in, the car is in forward mode and the
			// wheels' constant torque equals the car's acceleration about x.
			string hud = s.Run("wait 4.5", "show", "hold ui_bt_forward 1", "wait 0.5");
			Assert.Equal(DriveMode.FORWARD, car.driveMode);
			Assert.Equal(Vector3.right * CarState.acceleration, wheel.constantForce.relativeTorque);
			s.Run("wait 1", "hold ui_bt_turbo 1", "wait 0.5");
			// Turbo multiplies that torque by 1.2.
			Assert.Equal(Vector3.right * CarState.acceleration * 1.2f, wheel.constantForce.relativeTorque);
			s.Run("wait 1", "hold ui_bt_back 1", "wait 0.5");
			Assert.Equal(DriveMode.BACK, car.driveMode);
			// Once the back pedal is released, the mode falls back to STOP.
			s.Run("wait 1");
			Assert.Equal(DriveMode.STOP, car.driveMode);
			// The turn buttons spin the body about x: right forward, left back.
			s.Run("hold ui_bt_turnRight 0.5", "wait 0.6");
			float right = car.rigidbody.angularVelocity.x;
			Assert.True(right > 0f);
			s.Run("hold ui_bt_turnLeft 0.5", "wait 0.6");
			Assert.True(car.rigidbody.angularVelocity.x < right);
			Assert.Contains("preset gameplay_buttons1", hud);
			Assert.EndsWith("button", Item(hud, "ui_bt_turbo"));

			// Under tilt the accelerometer steers (Control); the HUD keeps the pedals.
			PlayerProfile.Current.ControlType = ControlType.Tilt;
			// The restart reloads the level under the tilt control type; 1.1 s plus 4.5 s repeats
			// the load and the count.
			GameManager.Gameplay.RestartGame();
			string tilt = s.Run("wait 1.1", "wait 4.5", "show", "hold ui_bt_forward 1", "wait 0.5");
			Assert.Contains("preset gameplay_tilt", tilt);
			// The turn-left button is still in the tilt preset, but with zero width and height at
			// (0, 320).
			Assert.Contains("ui_bt_turnLeft (0, 320, 0, 0) button", tilt);
			Assert.Equal(DriveMode.FORWARD, GameManager.Car.driveMode);
			float before = GameManager.Car.rigidbody.angularVelocity.x;
			// Tilting by 0.5 on y raises the body's spin about x; the tilt is then set back to
			// level.
			s.Run("tilt 0 0.5 0", "wait 0.5", "tilt 0 0 0");
			Assert.True(GameManager.Car.rigidbody.angularVelocity.x > before);
		}
	}
}
