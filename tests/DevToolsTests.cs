/*
 * Each test opens a Session at a level and drives it by typed commands, or by setting engine,
 * profile and prefs state directly. It then checks the printed output, a written file, components
 * or saved prefs. Disposing the session removes its data folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer and background tools: the info screen's dev button, the scripts a developer adds
/// to a level (the player's add command), the forced quality and the profile switch.
/// </summary>
public class DevToolsTests
{
	[Fact]
	public void TheFourCornersInTurnOnTheInfoScreenShowTheDevButtonWhoseLevelIsUnknown()
	{
		using (Session s = new Session("main_menu"))
		{
			// The centre tap at 240 160 breaks the corner sequence, so the dev button stays
			// hidden. The second run taps only the four corners, clockwise from the top left.
			s.Run("wait 1", "press mm_info", "wait 1", "tap 10 10", "tap 470 10", "tap 240 160", "tap 470 310", "tap 10 310", "wait 0.2");
			Assert.Contains("No visible item 'DevScreen'", s.Run("press DevScreen"));
			s.Run("tap 10 10", "tap 470 10", "tap 470 310", "tap 10 310", "wait 0.2");

			// The dev button asks for a level named dev that is not in the build (index -1), so
			// the load fails and main_menu stays loaded.
			string load = s.Run("show", "press DevScreen", "wait 1.5", "show");
			Assert.Contains("onGUI\n  Button (20, 160, 80, 40) \"DevScreen\"", load);
			Assert.Contains("Error: Level 'dev' (-1) couldn't be loaded", load);
			Assert.Contains("level main_menu", load);
		}
	}

	[Fact]
	public void FpsToolsWriteTheRateAndLogEachWindowUnderFortyFiveFrames()
	{
		using (Session s = new Session("main_menu"))
		{
			// The object named bare gets FPSCounter without a GUIText, which only logs the warning
			// checked below. fps 40 fixes the frame rate, so the printed rates are 40 and 3.1
			// seconds gives two logged lines.
			string run = s.Run("add GUIText fps", "add FPSCounter fps", "add GUIText diagnostics", "add GameDiagnostics diagnostics", "add FPSCounter bare", "add LiczFps", "fps 40", "wait 3.1", "show");

			Assert.Contains("FramesPerSecond needs a GUIText component!", run);
			Assert.DoesNotContain("Error", run);
			Assert.Contains("guiText fps \"40.00\"", run);
			Assert.Contains("guiText diagnostics \"FPC: 40.00 +LevelPos: 0.", run);
			Assert.Equal("start\nFPS : 40\nFPS : 40\n", File.ReadAllText(Path.Combine(s.DataPath, "FPS", "main_menu.txt")));
		}
	}

	[Fact]
	public void HideGuiHidesEveryHudSpriteManagerAfterTwoSeconds()
	{
		using (Session s = new Session("level_farm"))
		{
			Assert.Contains("\n  ui_bt_pause (", s.Run("wait 1", "tap 240 160", "wait 5", "add HideGui", "wait 1.9", "show"));
			string hidden = s.Run("wait 0.2", "show");
			Assert.DoesNotContain("Error", hidden);
			// The presets stay, with none of their items.
			Assert.Contains("preset gameplay_buttons1\npreset counting\n", hidden);
			// Item lines in show's output are indented, so no newline followed by a space means no
			// item is left under any preset.
			Assert.DoesNotContain("\n ", hidden);
		}
	}

	[Fact]
	public void SettingsAppliesTheFogAndItsPanelsSlidersAndToggleChangeIt()
	{
		using (Session s = new Session("main_menu"))
		{
			GameObject level = Object.Instantiate(Engine.Prefab("Settings", go =>
			{
				go.AddComponent<SettingsGUI>();
				Settings settings = go.AddComponent<Settings>();
				settings.useFog = true;
				settings.fogDensity = 0.05f;
				// With destroy set, Settings removes its own component once the fog is applied.
				settings.destroy = true;
			})) as GameObject;
			// The panel reads the fog again once Settings has applied it.
			string applied = s.Run("wait 0.1", "show");
			Assert.Contains("Toggle on (50, 10, 50, 30) \"Fog\"", applied);
			Assert.Contains("Label (50, 290, 50, 20) \"f: 0.05\"", applied);
			Assert.Null(level.GetComponent<Settings>());

			// The ambient slider runs from 0 at y 10 to 1 at y 285, the fog one from 0 at y 40 to 0.15 at y 285.
			string changed = s.Run("press Fog", "tap 25 147.5", "tap 65 162.5", "wait 0.2", "show");
			Assert.Contains("Toggle off (50, 10, 50, 30) \"Fog\"", changed);
			Assert.Contains("Label (10, 290, 40, 20) \"a: 0.5\"", changed);
			Assert.Contains("Label (50, 290, 50, 20) \"f: 0.075\"", changed);
		}
	}

	/// <summary>
	/// Forced 1 selects the old generation and 2 the current one. 0 leaves the pick to the manager,
	/// which lands on next here, so GQInt, holding 1, 2 and 3 per generation, reads 3.
	/// </summary>
	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 4)]
	[InlineData(0, 5)]
	public void ForcedQualityPicksTheGenerationItsQualityLevelObjectsValuesAndAtlases(int forced, int quality)
	{
		using (Session s = new Session("intro"))
		{
			PlayerPrefs.SetInt(GraphicsQualityManager.FORCE_QUALITY_KEY, forced);
			Engine.RegisterResource("gui/textures/gift", new Texture2D(1, 1) { name = "gift" });
			Engine.RegisterResource("gui/textures/gift_c", new Texture2D(1, 1) { name = "gift_c" });
			GameObject oldOnly = Engine.Prefab("old only", go =>
			{
				GraphicsQualitySetup setup = go.AddComponent<GraphicsQualitySetup>();
				// With current and next off, the object belongs to the old generation alone, so
				// its instance survives only when old is forced.
				setup.current = setup.next = false;
			});
			s.Run("wait 0.1");
			GameObject kept = Object.Instantiate(oldOnly) as GameObject;
			s.Run("wait 0.1");

			bool old = forced == 1;
			Assert.Contains(" quality " + quality + "\n", s.Run("show"));
			Assert.Equal(old, kept != null);
			Assert.Equal(old ? "gift_c" : "gift", GameManager.GUIManager.Atlas.Get("hint").name);
			GQInt count = new GQInt(0) { old = 1, current = 2, next = 3 };
			Assert.Equal(forced == 0 ? 3 : forced, count.Value);
			Assert.Equal(old, new GQGameObject { old = oldOnly }.Value == oldOnly);
		}
	}

	[Fact]
	public void SwitchingProfileSavesTheCurrentOneAndLoadsTheOther()
	{
		using (Session s = new Session("main_menu"))
		{
			// This turns profile 1's sound off, telling it apart from profile 2, whose sound
			// starts on.
			s.Run("wait 1", "press mm_options", "wait 1", "press options_sound_on", "wait 0.1");
			PlayerProfile.Current.Cash = 300;

			// Switching saves profile 1, cash included, then loads profile 2 at its defaults.
			GameManager.SwitchToProfile(2);
			Assert.Equal(2, PlayerProfile.Current.Index);
			Assert.Equal(0, PlayerProfile.Current.Cash);
			Assert.True(PlayerProfile.Current.UseSound);
			PlayerProfile.Current.Cash = 7;

			GameManager.SwitchToProfile(1);
			Assert.Equal(300, PlayerProfile.Current.Cash);
			Assert.False(PlayerProfile.Current.UseSound);
			string prefs = s.Run("prefs");
			Assert.Contains("ActiveProfile = 1", prefs);
			Assert.Contains("DP_2_Cash = 7", prefs);
		}
	}
}
