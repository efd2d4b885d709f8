/*
 * Runs the splash and main menu levels through Session scripts and checks what the log and the
 * shown GUI report. It covers the splash sequence, the menu pages and escape, options that write
 * prefs, profile resets, outgoing links, the quit dialog, camera panning and the analytics posts.
 * Each test starts its own Session and matches output lines such as preset names, audio plays,
 * prefs and LoadLevel calls.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class MainMenuTests
{
	/// <summary>
	/// The start of every analytics post in the log; only lines that begin with it count as posts.
	/// </summary>
	const string Analytics = "WWW: http://stats.example:54565 data={";

	[Fact]
	public void SplashShowsEachImageATapCutsTheWaitThenTheMainMenu()
	{
		using (Session s = new Session("splash"))
		{
			TinyTrucks splash = (TinyTrucks)UnityEngine.Object.FindObjectOfType(typeof(TinyTrucks));
			// At 0.5 s the publisher image is up and the cars sound has not played.
			Assert.DoesNotContain("[audio] play splash_cars", s.Run("wait 0.5"));
			Assert.Equal("splash_publisher", splash.renderer.material.name);
			// Without the tap the cars come after 1.4 s.
			Assert.Contains("[audio] play splash_cars", s.Run("tap 240 160", "wait 0.1"));
			s.Run("wait 0.8");
			// 0.8 s after the tap the studio image is up.
			Assert.Equal("splash_studio", splash.renderer.material.name);

			string end = s.Run("wait 5", "show");
			// After the rest of the splash, the main menu level, index 2, is loaded.
			Assert.Contains("Application.LoadLevel: main_menu (2)", end);
			Assert.Contains("preset main_menu", end);
		}
	}

	[Fact]
	public void InfoAndOptionsOpenAndGoBackByButtonAndByEscape()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1");
			Assert.Contains("preset mm_info", s.Run("press mm_info", "wait 1", "show"));
			// Info goes back through its own button; options goes back through escape below, which
			// plays the back sound.
			Assert.Contains("preset main_menu", s.Run("press mm_info_back", "wait 1", "show"));
			Assert.Contains("preset options", s.Run("press mm_options", "wait 1", "show"));

			string back = s.Run("key escape", "wait 1", "show");
			Assert.Contains("[audio] play gui_default_back", back);
			Assert.Contains("preset main_menu", back);
			Assert.DoesNotContain("preset options", back);
		}
	}

	[Fact]
	public void EachControlSchemeIsSavedAndHighlighted()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1", "press mm_options", "wait 1");
			// Three schemes in a row, so each press moves the highlight away from the last one;
			// the button's number is the enum value plus one.
			foreach (ControlType type in new[] { ControlType.Buttons2, ControlType.Tilt, ControlType.Buttons1 })
			{
				string button = "options_ct" + ((int)type + 1);
				string shown = s.Run("press " + button, "wait 0.1", "show", "prefs");
				Assert.Contains("DP_1_Control = " + (int)type, shown);
				Assert.Contains(button + "_select (", shown);
				// Exactly one _select item is on screen at a time.
				Assert.Equal(1, Count(shown, "_select ("));
			}
		}
	}

	[Fact]
	public void SoundOffSilencesTheGUIAndMusicVolumeFollows()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1", "press mm_options", "wait 1");
			// With sound off, neither the ct2 click nor escape's back plays anything.
			string silent = s.Run("press options_sound_on", "wait 0.1", "press options_ct2", "wait 0.1", "key escape", "wait 1", "prefs");
			Assert.DoesNotContain("[audio] play", silent);
			Assert.Contains("DP_1_UseSound = 0", silent);
			// Pressing options_sound_on again turns the sound back on, and its click is heard.
			string heard = s.Run("press mm_options", "wait 1", "press options_sound_on", "wait 0.1", "prefs");
			Assert.Contains("[audio] play gui_default_click", heard);
			Assert.Contains("DP_1_UseSound = 1", heard);

			// The music plays on the manager's first source.
			AudioSource music = GameManager.AudioManager.GetComponent<AudioSource>();
			// Each music press flips the saved volume and the source's volume together, between 0
			// and 1.
			Assert.Contains("DP_1_MusicVolume = 0", s.Run("press options_music_on", "wait 0.1", "prefs"));
			Assert.Equal(0f, music.volume);
			Assert.Contains("DP_1_MusicVolume = 1", s.Run("press options_music_on", "wait 0.1", "prefs"));
			Assert.Equal(1f, music.volume);
		}
	}

	[Fact]
	public void ResetHintsClearsTheFourTutorialFlags()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1");
			PlayerProfile profile = PlayerProfile.Current;
			// Every flag is set first, so the reset can be seen clearing only the four tutorial
			// ones and leaving NitroInfoShown.
			for (int i = 0; i < (int)ProfileFlags.Total; i++)
			{
				profile.SetFlag((ProfileFlags)i, true);
			}
			s.Run("press mm_options", "wait 1", "press options_reset_tutorial", "wait 0.1");

			Assert.False(profile.GetFlag(ProfileFlags.TutorialNitroShown));
			Assert.False(profile.GetFlag(ProfileFlags.TutorialJumpShown));
			Assert.False(profile.GetFlag(ProfileFlags.TutorialFlyShown));
			Assert.False(profile.GetFlag(ProfileFlags.TutorialJetpackShown));
			Assert.True(profile.GetFlag(ProfileFlags.NitroInfoShown));
		}
	}

	[Fact]
	public void ResetGameKeepsTheProfileOnNoAndResetsItOnYes()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1");
			PlayerProfile profile = PlayerProfile.Current;
			profile.Cash = 500;
			profile.Level = 3;
			profile.Lock(LockID.Car2, false);
			profile.Save();
			// Car 2's speed upgrade has its own Save, and the reset must clear it as well.
			CarSetup car2 = profile.LoadCarSetup(2);
			car2[CarProgress.Speed] = 3;
			car2.Save();

			s.Run("press mm_options", "wait 1", "press options_reset_game", "wait 1", "press dialog_no", "wait 1");
			// No leaves both the saved cash and the unlock as they were.
			Assert.Equal(500, PlayerPrefs.GetInt("DP_1_Cash"));
			Assert.False(profile.IsLocked(LockID.Car2));

			s.Run("press options_reset_game", "wait 1", "press dialog_yes", "wait 1");
			// Yes changes the same profile object in place: cash 0, level 1, car 2 locked and its
			// speed back to 0.
			Assert.Equal(0, PlayerPrefs.GetInt("DP_1_Cash"));
			Assert.Equal(1, PlayerPrefs.GetInt("DP_1_Level"));
			Assert.True(profile.IsLocked(LockID.Car2));
			Assert.Equal(0, profile.LoadCarSetup(2)[CarProgress.Speed]);
		}
	}

	[Fact]
	public void RestorePurchasesRestoresNothingAndTheOptionsComeBack()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1", "press mm_options", "wait 1");
			Assert.Contains("preset dialog_box_decision", s.Run("press options_restore_purchases", "wait 1", "show"));

			string after = s.Run("press dialog_yes", "wait 1", "show");
			// Yes on the decision dialog runs the restore, which finds nothing; the options then
			// come back with the dialog closed.
			Assert.Contains("Store: restore, nothing to restore", after);
			Assert.Contains("preset options", after);
			Assert.DoesNotContain("preset dialog_box", after);
		}
	}

	[Fact]
	public void PageAndGameLinksOpenTheirURLsAndGameCenterDoesNothing()
	{
		string output = Session.Play("main_menu", "wait 1", "press mm_fb", "wait 0.1", "press mm_game", "wait 0.1",
			"press mm_achievements", "wait 0.1", "press mm_leaderboards", "wait 0.1", "show");

		Assert.Contains("Application.OpenURL: fb://pages/ExampleGamePage", output);
		Assert.Contains("Application.OpenURL: http://store.example/other-game-iphone", output);
		// Only the two link buttons open URLs; the achievements and leaderboards buttons open
		// none, and the menu stays up.
		Assert.Equal(2, Count(output, "Application.OpenURL"));
		Assert.Contains("preset main_menu", output);
	}

	[Fact]
	public void EscapeOnTheMainScreenAsksNoKeepsTheMenuYesQuits()
	{
		using (Session s = new Session("main_menu"))
		{
			s.Run("wait 1");
			string asked = s.Run("key escape", "wait 1", "show");
			Assert.Contains("\"Do you really want to quit the game?", asked);
			Assert.DoesNotContain("preset main_menu", asked);

			Assert.Contains("preset main_menu", s.Run("press dialog_no", "wait 1", "show"));
			// Done stays false while the session runs and turns true once the application quits.
			Assert.False(s.Commands.Done);

			Assert.Contains("Application.Quit", s.Run("key escape", "wait 1", "press dialog_yes", "wait 1"));
			Assert.True(s.Commands.Done);
		}
	}

	[Fact]
	public void OneFingerDragPansTheCameraRigAgainstTheFinger()
	{
		using (Session s = new Session("main_menu"))
		{
			// A one-finger drag from (300, 200) to (200, 100) over 0.3 s leaves the rig at (18, 0,
			// -18) once it settles.
			string pan = s.Run("wait 1", "drag 300 200 200 100 0.3", "wait 1", "where CameraRig");
			Assert.Contains("CameraRig position (18, 0, -18)", pan);
			Assert.DoesNotContain("Error", pan);
		}
	}

	[Fact]
	public void MenuVisitsAndTheHeartbeatArePosted()
	{
		using (Session s = new Session("main_menu"))
		{
			// Picks out the analytics lines of one chunk of output.
			Func<string, string[]> posted = output => output.Split('\n').Where(line => line.StartsWith(Analytics)).ToArray();

			string[] start = posted(s.Run("wait 1"));
			// One heartbeat is posted in the first second.
			Assert.Single(start);
			Assert.Contains("\"Event_name\":\"heart_beat\"", start[0]);

			// Escaping back to the main screen posts nothing; each page opened posts a menu visit
			// with the page's name in Event_option_7.
			string[] visits = posted(s.Run("press mm_info", "wait 1", "key escape", "wait 1", "press mm_options", "wait 1"));
			Assert.Equal(2, visits.Length);
			Assert.Contains("\"Event_name\":\"menu_visit\"", visits[0]);
			Assert.Contains("\"Event_option_7\":\"info\"", visits[0]);
			Assert.Contains("\"Event_option_7\":\"options\"", visits[1]);

			// Within the next 60 s exactly one more heartbeat is posted.
			string[] later = posted(s.Run("wait 60"));
			Assert.Single(later);
			Assert.Contains("\"Event_name\":\"heart_beat\"", later[0]);
		}
	}
}
