/*
 * Shows a tutorial card chosen by type and closes it on the first touch or Escape after one
 * second. Static Show creates the GameObject, stores type and callback, and registers the
 * component as a touch and key listener; Start then picks the preset from the type, loads it and
 * plays a sound. Dismissing runs the callback and then Hide, which unregisters both listeners and
 * starts a coroutine that waits for preset animations, clears the preset, ends the atlas session
 * through parent and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Show popup, pause the game
public class GUITutorial : GUIPresetManager, ITouchListener, IKeyListener {
	// Constants (presets)
	private const string TUTORIAL_STEERINGS_PRESET_NAME = "tutorial_move";
	private const string TUTORIAL_POWER_UP_NITRO = "tutorial_nitro";
	private const string TUTORIAL_POWER_UP_JUMP = "tutorial_jump";
	private const string TUTORIAL_POWER_UP_FLY = "tutorial_fly";
	private const string TUTORIAL_POWER_UP_JETPACK = "tutorial_jetpack";
	
	private GUITutorialType tutorialType;
	private GUITutorialCallback callback;
	
	private static GUITutorial instance = null;
	
	private float timeStart;
	
	// Use this for initialization
	void Start() {
		GameManager.GUIManager.Atlas.StartSession();
		// Presets are chosen here rather than in Show because PresetName needs the tutorial type
		// stored by Show.
		presets = new string[] { PresetName };
		Load();
		ShowDefaultPreset();
		currentPreset.UpdateTranslates();
		
		GameManager.AudioManager.PlayGUISound("open_tutorial");
		
		// Resetting here makes the one-second guard count from when the card is loaded.
		timeStart = Time.time;
	}
	
	private string PresetName
	{
		get
		{
			switch (tutorialType)
			{
			case GUITutorialType.Steerings: return TUTORIAL_STEERINGS_PRESET_NAME;
			case GUITutorialType.PowerUpNitro: return TUTORIAL_POWER_UP_NITRO;
			case GUITutorialType.PowerUpJump: return TUTORIAL_POWER_UP_JUMP;
			case GUITutorialType.PowerUpFly: return TUTORIAL_POWER_UP_FLY;
			case GUITutorialType.PowerUpJetpack: return TUTORIAL_POWER_UP_JETPACK;
			}
			
			// Types without a preset are logged and get an empty name.
			Debug.Log("GUITutorial.PresetName: unknown tutorial type: " + tutorialType);
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Card buttons do nothing; only a touch or Escape closes it.
	/// </summary>
	public override void CustomButtonAction(string actionType, string actionParam) {
		
	}
	
	public static void Show(GUITutorialType tutorialType, GUITutorialCallback callback)
	{
		GameObject go = new GameObject("GUITutorial");
		instance = go.AddComponent<GUITutorial>();
		instance.tutorialType = tutorialType;
		instance.callback = callback;
		// Set here as well as in Start, so a touch or key before Start does not dismiss the card.
		instance.timeStart = Time.time;
		
		GameManager.InputManager.Register((ITouchListener)instance);
		GameManager.InputManager.Register((IKeyListener)instance);
	}

	public static void Hide()
	{
		if (instance == null)
		{
			return;
		}
		
		instance.currentPreset.Hide();
		instance.StartCoroutine(instance.HideCoroutine());
		
		// Both listeners are removed at once, so no further input reaches this card during the
		// hide animation.
		GameManager.InputManager.Remove((ITouchListener)instance);
		GameManager.InputManager.Remove((IKeyListener)(instance));
		
		instance = null;
	}

	private IEnumerator HideCoroutine()
	{
		while (currentPreset.MovingItemsInProgress)
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		Clear();
		if (parent != null)
		{
			parent.Atlas.EndSession();
		}
		Destroy(base.gameObject);
		
		yield return null;
	}

	public static bool IsActive
	{
		get
		{
			return instance != null;
		}
	}

	public bool BeginTouch(MyTouch touch) 
	{
		// Touches within the first second are ignored; afterwards the callback runs before Hide.
		if (Time.time - timeStart > 1.0f)
		{
			GameManager.AudioManager.PlayGUISound("gui_default_click");
			
			if (callback != null)
				callback();
			
			Hide();
		}

		// Returns false even when the touch closed the card.
		return false;
	}

	public void ContinueTouch(MyTouch touch) {
	}

	public void EndTouch(MyTouch touch) {
	}

	public ListenerPriority Priority {
		get { return ListenerPriority.Highest; }
	}
	
	#region IKeyListener implementation
	public bool KeyPressed(MyKey key, MyKeyFunction keyFunction) {
		// currentPreset is checked for null because a key can arrive after Show but before Start
		// has loaded the preset.
		if (!GameManager.Gameplay.GameplayStarted
			|| (currentPreset != null && currentPreset.MovingItemsInProgress))
		{
			return false;
		}
		
		if (key == MyKey.Escape && Time.time - timeStart > 1.0f)
		{
			GameManager.AudioManager.PlayGUISound("gui_default_click");
			
			if (callback != null)
				callback();
			
			Hide();
			// Returns true only when Escape closed the card.
			return true;
		}
		
		return false;
	}

	public bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction) {
		return false;
	}
	#endregion
}
