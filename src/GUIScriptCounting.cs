/*
 * Drives the pre-race countdown overlay. Init fills two tables keyed by count value, one for text
 * and one for sound, covering 3, 2, 1, go and a blank -1 step, and it caches the intro text
 * fields. ShowIntro fills in and moves the level intro. StartCounting runs a coroutine that steps
 * the count down once per second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScriptCounting : GUIScript {

	private IGUIImage imageBackground;
	private IGUITextField textSkip;
	private IGUITextField textCounting;
	private IGUITextField textLevelName;
	private IGUITextField textJobInfo;
	
	private Dictionary<int, string> texts = new Dictionary<int, string>();
	private Dictionary<int, string> sounds = new Dictionary<int, string>();
	private GUICountingCallback countingCallback = null;
	private bool countingStarted = false;

	public GUIScriptCounting() : base() {
	}

	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
		texts[-1] = string.Empty;
		texts[0] = Multilanguage.Get("text_go");
		texts[1] = "1";
		texts[2] = "2";
		texts[3] = "3";
		
		sounds[-1] = string.Empty;
		sounds[0] = "count_down_go";
		sounds[1] = "count_down";
		sounds[2] = "count_down";
		sounds[3] = "count_down";
		
		imageBackground = preset.GetImage("intro_title");
		textSkip = preset.GetTextField("counting_skipButton");
		textCounting = preset.GetTextField("text_counting");
		textLevelName = preset.GetTextField("intro_title");
		textJobInfo = preset.GetTextField("intro_info");
		textCounting.Text = string.Empty;
		textCounting.FullyEnabled = true;
	}
	
	public void ShowIntro(bool show, string jobInfo) {
		if (show) {
			// The level name shown is the translation looked up by the loaded scene's name.
			textLevelName.Text = Multilanguage.Get(Application.loadedLevelName);
			textJobInfo.Text = jobInfo;
			imageBackground.FullyEnabled = true;
			textSkip.FullyEnabled = true;
			textLevelName.FullyEnabled = true;
			textJobInfo.FullyEnabled = true;
			preset.ResetMovingItem(textSkip.ID, true);
			preset.ResetMovingItem(textLevelName.ID, true);
			preset.ResetMovingItem(textJobInfo.ID, true);
		}
		else {
			// Hiding only resets the moving items; FullyEnabled is left set.
			preset.ResetMovingItem(textSkip.ID, false);
			preset.ResetMovingItem(textLevelName.ID, false);
			preset.ResetMovingItem(textJobInfo.ID, false);
		}
	}
	
	public void StartCounting(GUICountingCallback countingCallback, int countingStart) {
		this.countingCallback = countingCallback;
		manager.StartCoroutine(CountingCoroutine(countingStart));
	}
	
	/// <summary>
	/// Counts from countingStart down to -1, so countingStart must be between -1 and 3 or the table
	/// lookup throws. With 3 the steps are 3, 2, 1, go and blank, one second apart, and the
	/// callback receives each value.
	/// </summary>
	private IEnumerator CountingCoroutine(int countingStart) {
		countingStarted = true;
		int counting = countingStart;
		while (counting > -2) {
			textCounting.Text = texts[counting];
			GameManager.AudioManager.PlayGameplaySound(sounds[counting]);
			if (countingCallback != null) {
				countingCallback(counting);
			}
			counting--;
			yield return new WaitForSeconds(1.0f);
		}
		// Cleared only after the wait that follows the blank step, about five seconds after a
		// start at 3.
		countingStarted = false;
		yield return null;
	}
	
	public bool CountingStarted {
		get {
			return countingStarted;
		}
	}
}
