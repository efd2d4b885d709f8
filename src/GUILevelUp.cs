/*
 * Shows a level-up popup with up to three unlocked item icons, the new level and the coin and
 * screw rewards. Static Show creates the GameObject and stores these values; Start opens an atlas
 * session, loads the preset, fills the controls and fades everything in over fadeDuration. The
 * exit button is ignored while a fade runs; Hide fades out, clears the preset, ends the atlas
 * session through parent, runs the callback and destroys the object. images and textFields list
 * exactly what the fades touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void GUILevelUpCallback();

public class GUILevelUp : GUIPresetManager 
{
	// presets
	private const string PRESET_NAME = "levelup";
	// variables
	private const float fadeDuration = 0.25f;
	
	private GUILevelUpCallback callback;
	private int currentLevel;
	private int coins;
	private int screws;
	private bool fading = false;
	
	private List<IGUISprite> unlockedSprites = new List<IGUISprite>();
	private List<IGUIImage> images = new List<IGUIImage>();
	private List<IGUITextField> textFields = new List<IGUITextField>();
	
	private static GUILevelUp instance = null;
	
	// Use this for initialization
	void Start() 
	{
		GameManager.GUIManager.Atlas.StartSession();
		Load();
		InitControls();
		ShowDefaultPreset();
		
		StartCoroutine(ShowCoroutine());
	}
	
	private void InitControls()
	{
		GUIPreset preset = GetPreset(PRESET_NAME);
		
		// Slot order is 2, 1, 3, so one unlocked sprite fills the second slot and slots 1 and 3
		// are disabled.
		List<IGUIImage> icons = new List<IGUIImage>();
		icons.Add(preset.GetImage("lu_item_unlocked2"));
		icons.Add(preset.GetImage("lu_item_unlocked1"));
		icons.Add(preset.GetImage("lu_item_unlocked3"));
		
		// Sprites beyond three are logged and not shown.
		if (unlockedSprites.Count > icons.Count)
		{
			Debug.Log("More than " + icons.Count + " items unlocked! -> " + unlockedSprites.Count);
		}
		
		for (int i = 0; i < Mathf.Min(icons.Count, unlockedSprites.Count); i++)
		{
			icons[i].Sprite = unlockedSprites[i];
			images.Add(icons[i]);
		}
		
		// Unused slots are disabled and never added to images, so they take no part in the fades.
		for (int i = unlockedSprites.Count; i < icons.Count; i++)
		{
			icons[i].GameplayEnabled = false;
		}
		
		images.Add(preset.GetImage("lu_bg"));
		images.Add(preset.GetImage("lu_title"));
		images.Add(preset.GetImage("lu_icon_screws"));
		images.Add(preset.GetImage("lu_icon_coins"));
		images.Add(preset.GetImage("lu_bt"));
		
		preset.SetText("lu_info", Multilanguage.Get("text_level_up_info").Replace("<PLAYERLEVEL>", currentLevel.ToString()));
		preset.SetText("lu_info_getscrews", screws.ToString());
		preset.SetText("lu_info_getcoins", coins.ToString());
		
		textFields.Add(preset.GetTextField("lu_info"));
		textFields.Add(preset.GetTextField("lu_info_getscrews"));
		textFields.Add(preset.GetTextField("lu_info_getcoins"));
		
		preset.UpdateTranslates();
	}
	
	public override void CustomButtonAction(string actionType, string actionParam)
	{
		if (fading)
			return;
		
		if (actionType == "action" && actionParam == "exit")
		{
			Exit();
		}
	}
	
	private void SetAlpha(float alpha)
	{
		foreach (IGUIImage image in images)
		{
			image.Alpha = alpha;
		}
		
		foreach (IGUITextField textField in textFields)
		{
			textField.Alpha = alpha;
		}
	}
	
	private IEnumerator ShowCoroutine()
	{
		fading = true;
		float timeStart = GameManager.GameTime;
		// Alpha rises with elapsed time, e.g. 0.1 s of 0.25 s gives 0.4; the loop stops before
		// reaching 1, so alpha is set to 1 afterwards.
		while (GameManager.GameTime - timeStart < fadeDuration)
		{
			SetAlpha((GameManager.GameTime - timeStart) / fadeDuration);
			yield return null;
		}
		
		GameManager.AudioManager.PlayGUISound("gui_levelUpShow");
		
		SetAlpha(1.0f);
		fading = false;
		
		yield return null;
	}
	
	private void Exit()
	{
		Hide();
	}
	
	public static void Show(GUILevelUpCallback callback, int currentLevel, List<IGUISprite> unlockedSprites, int coins, int screws)
	{
		GameObject go = new GameObject("GUILevelUp");
		instance = go.AddComponent<GUILevelUp>();
		// Set before Unity calls Start, which reads these fields.
		instance.drawMode = GUIDrawMode.SpriteManager;
		instance.presets = new string[] { PRESET_NAME };
		instance.callback = callback;
		instance.currentLevel = currentLevel;
		instance.unlockedSprites = unlockedSprites;
		instance.coins = coins;
		instance.screws = screws;
	}

	public static void Hide()
	{
		if (instance == null)
		{
			return;
		}
		
		instance.StartCoroutine(instance.HideCoroutine());
		// instance is cleared at once, so IsActive turns false while the fade-out is still
		// running.
		instance = null;
	}

	private IEnumerator HideCoroutine()
	{
		fading = true;
		float timeStart = GameManager.GameTime;
		while (GameManager.GameTime - timeStart < fadeDuration)
		{
			SetAlpha(1.0f - (GameManager.GameTime - timeStart) / fadeDuration);
			yield return null;
		}
		
		SetAlpha(0.0f);
		fading = false;
		yield return null;
		
		// Clearing and the callback wait until the fade-out has finished; the callback runs before
		// the object is destroyed.
		Clear();
		if (parent != null)
		{
			parent.Atlas.EndSession();
		}
		if (callback != null)
			callback();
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
}
