using UnityEngine;
using Xunit;

/// <summary>
/// Power-ups, nitro, tutorials, ghosts and the autopilot on the gameplay level. A job's
/// level counts 3-2-1 from 1 s after its start: go is at 4.04 s. Objects along z: StartCheckpoint 0,
/// Screw 10, TutorialTrigger 45 (level_TUTORIAL_1), PowerUpChest 60, Checkpoint 70, Stop 150.
/// </summary>
public class RunTests
{
	// Indices of Game.Data's sorted jobs.
	const int Trick = 3;
	const int NoDeath = 4;

	/// <summary>
	/// The level with that job as the profile's current one, as the job list starts it.
	/// </summary>
	static Session Play(string level, int job)
	{
		Session s = new Session(level);
		PlayerProfile.Current.Jobs.CurrentJobIndex = job;
		GameManager.Gameplay.currentJob = PlayerProfile.Current.Jobs.CurrentJob;
		return s;
	}

	// From the finish to the next run of the level: the results, skipped, and their replay button.
	static readonly string[] Replay = { "wait 3.5", "press stats_bt_next", "wait 5", "press stats_bt_replay" };

	// The use is recorded: the ghost test replays it.
	[Fact]
	public void AChestShufflesToAPowerUpWhoseFirstTimeShowsItsTutorialAndWhoseUseOpensItsProp()
	{
		using (Session s = Play("level_bridge", NoDeath))
		{
			PowerUpChest chest = (PowerUpChest)Object.FindObjectOfType(typeof(PowerUpChest));
			chest.nitro = chest.jump = chest.jetPack = false;

			string shuffle = s.Run("wait 5", "move Car_01(Clone) PowerUpChest", "wait 0.3", "show");
			Assert.Contains("ui_nextPowerup_icon (", shuffle);
			Assert.DoesNotContain("ui_bt_powerup (", shuffle);
			Assert.Contains("preset tutorial_fly", s.Run("wait 1.7", "show"));
			Assert.Equal(1, PlayerPrefs.GetInt("DP_1_PF_TutorialFlyShown"));

			string button = s.Run("tap 240 160", "wait 2.5", "show");
			Assert.DoesNotContain("preset tutorial_fly", button);
			Assert.Contains("ui_bt_powerup_icon (422, 70, 48, 48) sprite ui_power_wing_bt", button);
			Assert.Contains("play powerup_wings", s.Run("press ui_bt_powerup", "wait 0.1"));
			Assert.DoesNotContain("ui_bt_powerup (", s.Run("show"));

			// Away while the chest comes back, then through it again: the same kind, no tutorial.
			string again = s.Run("move Car_01(Clone) Screw", "wait 5", "move Car_01(Clone) PowerUpChest", "wait 2", "show");
			Assert.DoesNotContain("preset tutorial_fly", again);
			Assert.Contains("ui_bt_powerup (", again);
			Assert.Contains("play powerup_wings", s.Run("key q", "wait 0.1"));

			// Opened again while their closing clip plays, as the autopilot's replay opens them at its
			// next flight: they stay, and so does the power-up.
			Wings wings = GameManager.Car.GetComponentInChildren<Wings>();
			s.Run("wait 1.5");
			wings.Open();
			s.Run("wait 0.1");
			Assert.True(wings.renderer.enabled);
			Assert.True(GameManager.Gameplay.PowerUpActive);
		}
	}

	[Fact]
	public void FromLevelThreeTheFirstForwardPressUsesOneSavedNitroUnitAndTheHudFollows()
	{
		using (Session s = Play("level_quarry", Trick))
		{
			PlayerProfile.Current.Level = 3;
			Assert.Contains("ui_nitro_percent (32, 70, 80, 16) \"100%\"", s.Run("wait 5", "show"));

			string used = s.Run("press ui_bt_forward", "wait 1.1", "show");
			Assert.Contains("ui_nitro_percent (32, 70, 80, 16) \"90%\"", used);
			Assert.Equal(9, PlayerPrefs.GetInt("DP_1_Car_1_Nitro"));

			s.Run("press ui_bt_forward", "wait 0.1");
			Assert.Equal(9, PlayerPrefs.GetInt("DP_1_Car_1_Nitro"));
		}
	}

	[Fact]
	public void WithNoNitroLeftTheHudSaysSoAndForwardUsesNone()
	{
		using (Session s = Play("level_quarry", Trick))
		{
			PlayerProfile.Current.Level = 3;
			PlayerProfile.Current.CarSetup[CarProgress.Nitro] = 0;
			string shown = s.Run("wait 5", "show");
			Assert.Contains("ui_nitro_empty (", shown);
			Assert.Contains("ui_nitro_percent (32, 70, 80, 16) \"Empty\"", shown);

			s.Run("press ui_bt_forward", "wait 0.1");
			Assert.Equal(0, PlayerProfile.Current.CarSetup[CarProgress.Nitro]);
			Assert.Equal(CarState.vMax, CarState.actualVMax);
		}
	}

	[Fact]
	public void TheTutorialLevelsSteeringAtGoAndATriggersTutorialPauseUntilATapAfterASecondThenCountOn()
	{
		using (Session s = Play("level_TUTORIAL_1", 0))
		{
			Assert.Contains("preset tutorial_move", s.Run("wait 4.5", "tap 240 160", "wait 0.1", "show"));
			Assert.True(GameManager.Paused);
			string closed = s.Run("wait 1", "tap 240 160", "wait 0.1", "show");
			Assert.DoesNotContain("preset tutorial_move", closed);
			Assert.Contains("text_counting (140, 140, 200, 40) \"1\"", closed);
			s.Run("wait 2");
			Assert.False(GameManager.Paused);

			Assert.Contains("preset tutorial_jump", s.Run("move Car_01(Clone) TutorialTrigger", "wait 0.1", "show"));
			Assert.True(GameManager.Paused);
			Assert.DoesNotContain("preset tutorial_jump", s.Run("wait 1", "tap 240 160", "wait 2.1", "show"));
			Assert.False(GameManager.Paused);
			Assert.Null(GameObject.Find("TutorialTrigger"));
		}
	}

	[Fact]
	public void AFinishedRunRecordsItsGhostWhichTheNextRunReplaysWithItsEvents()
	{
		using (Session s = Play("level_bridge", NoDeath))
		{
			PowerUpChest chest = (PowerUpChest)Object.FindObjectOfType(typeof(PowerUpChest));
			chest.nitro = chest.jump = chest.jetPack = false;
			PlayerProfile.Current.SetFlag(ProfileFlags.TutorialFlyShown, true);
			// From go: at the screw 0.96 to 1.96, at the chest to 4.96 with wings from 3.48 to 4.48,
			// at the checkpoint until the finish at 5.96.
			s.Run("wait 5", "move Car_01(Clone) Screw", "wait 1", "move Car_01(Clone) PowerUpChest", "wait 1.5", "press ui_bt_powerup",
				"wait 1.5", "move Car_01(Clone) Checkpoint", "wait 1", "move Car_01(Clone) Stop");
			Assert.Contains("Ghost saved: level_bridge_Default", s.Run(Replay));

			// The next run, go 5.06 s after the replay button: the ghost car at each place in turn.
			s.Run("wait 6.56");
			Transform ghost = GameManager.Gameplay.ghost.transform;
			Renderer wings = ghost.GetComponentInChildren<Wings>().renderer;
			Assert.Equal("Ghost(Clone)_ghost", ghost.name);
			Assert.Equal(10f, ghost.position.z, 3);
			s.Run("wait 1.5");
			Assert.Equal(60f, ghost.position.z, 3);
			Assert.False(wings.enabled);
			s.Run("wait 1");
			Assert.True(wings.enabled);
			// Closed by then: their closing clip takes a second. The player's own power-up, in use
			// meanwhile, stays.
			GameManager.Gameplay.PowerUpActive = true;
			s.Run("wait 1.6");
			Assert.False(wings.enabled);
			Assert.True(GameManager.Gameplay.PowerUpActive);
			Assert.Equal(70f, ghost.position.z, 3);
		}
	}

	[Fact]
	public void TheFailureDialogOffersTheAutopilotPaidWithCoinsThatReplaysTheGamesRecordingUntilJumpIn()
	{
		using (Session s = Play("level_bridge", NoDeath))
		{
			// A crash ends a NoDeath job, and its dialog offers the autopilot.
			string offer = s.Run("wait 5", "key d", "wait 1", "press dialog_autopilot", "wait 1", "show");
			Assert.Contains("autoplay_price (290, 164, 110, 16) \"100\"", offer);
			Assert.Contains("\"Not enough coins\"", s.Run("press autoplay_yes", "wait 1", "show"));
			s.Run("press dialog_yes", "wait 1");
			Assert.True(GUIIAPShop.IsActive);

			// Escape in the store closes it and shows the offer again; pay now with the coins.
			string back = s.Run("press dialog_yes", "wait 3", "key escape", "wait 1", "show");
			Assert.Contains("preset autopilot", back);
			Assert.DoesNotContain("preset iap", back);
			PlayerProfile.Current.Cash = 150;
			s.Run("press autoplay_yes", "wait 1");
			Assert.Equal(50, PlayerPrefs.GetInt("DP_1_Cash"));

			// The restarted run, go 5.06 s after the payment: nothing but the game's autopilot
			// recording of the level moves the car.
			string driven = s.Run("wait 7", "show");
			Assert.True(GameManager.Gameplay.AutopilotMode);
			Assert.InRange(GameManager.Car.Position.z, 5f, 20f);
			Assert.Contains("preset autopilot_jumpin", driven);
			Assert.DoesNotContain("ui_bt_forward (", driven);

			string jumpedIn = s.Run("press autopilot_jumpin", "wait 2.1", "show");
			Assert.False(GameManager.Gameplay.AutopilotMode);
			Assert.False(GameManager.Paused);
			Assert.False(GameManager.Car.rigidbody.isKinematic);
			Assert.Null(GameManager.Car.GetComponent<GhostPlayer>());
			Assert.DoesNotContain("preset autopilot_jumpin", jumpedIn);
			Assert.Contains("ui_bt_forward (", jumpedIn);
		}
	}
}
