/*
 * Shows one modal message box built from one of four presets, with title and body text chosen by a
 * dialog type and an optional callback that receives the pressed button. A static Show helper
 * creates a new GameObject with this component and stores the preset, type and callback, and
 * Unity's later Start loads the preset, sets translation keys and plays a sound for some types. A
 * button press goes through Exit, which starts the hide coroutine and then runs the callback,
 * while the static Hide closes the newest dialog with no callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void GUIDialogBoxCallback(GUIDialogBoxResult res);

public class GUIDialogBox : GUIPresetManager 
{
	// presets
	private const string DECISION_DIALOG_BOX_PRESET_NAME = "dialog_box_decision";
	private const string CONFIRM_DIALOG_BOX_PRESET_NAME = "dialog_box_confirm";
	private const string INFO_DIALOG_BOX_PRESET_NAME = "dialog_box_info";
	private const string DECISION_AUTOPILOT_DIALOG_BOX_PRESET_NAME = "dialog_box_decision_autopilot";
	// items
	private const string ID_TITLE = "info_title1";
	private const string ID_TEXT = "info_text1";
	
	private GUIDialogBoxType dialogBoxType;
	private GUIDialogBoxCallback callback;
	
	private static GUIDialogBox instance = null;
	
	/// <summary>
	/// Shared by all dialog instances and filled once; every type that is shown needs an entry
	/// here, since Start indexes it directly and a missing key throws KeyNotFoundException.
	/// </summary>
	private static Dictionary<GUIDialogBoxType, string> translates = new Dictionary<GUIDialogBoxType, string>();
	private static Dictionary<GUIDialogBoxType, string> sounds = new Dictionary<GUIDialogBoxType, string>();
	
	private void SetupTranslates()
	{
		// The count guard makes the fill run only for the first dialog created; adding the same
		// key again would throw ArgumentException.
		if (translates.Count > 0)
			return;
		
		translates.Add(GUIDialogBoxType.NoMoreCoins, "iAp_notenoughtcoins");
		translates.Add(GUIDialogBoxType.NoMoreScrews, "iAp_notenoughtscrews");
		translates.Add(GUIDialogBoxType.OpenAppStore, "iAp_open");
		translates.Add(GUIDialogBoxType.ConnectingToAppStore, "iAp_connecting");
		translates.Add(GUIDialogBoxType.ConnectionFailed, "iAp_connectionfailed");
		translates.Add(GUIDialogBoxType.OutOfTime, "out_of_time");
		translates.Add(GUIDialogBoxType.RaceLost, "race_lost");
		translates.Add(GUIDialogBoxType.OutOfNitro, "out_of_nitro");
		translates.Add(GUIDialogBoxType.CarDestroyed, "car_destroyed");
		translates.Add(GUIDialogBoxType.ResetGame, "reset_game");
		translates.Add(GUIDialogBoxType.NitroInfo, "nitro_info");
		translates.Add(GUIDialogBoxType.ItemsNotCollected, "items_not_collected");
		translates.Add(GUIDialogBoxType.TricksNotPerformed, "tricks_not_performed");
		translates.Add(GUIDialogBoxType.RateGame, "rate_game");
		translates.Add(GUIDialogBoxType.QuitToOS, "quit_to_os");
	}

	private void SetupSounds()
	{
		// Only the failure types listed here get a sound; any other type opens silently.
		if (sounds.Count > 0)
			return;
		
		sounds.Add(GUIDialogBoxType.OutOfTime, "gui_bad_news");
		sounds.Add(GUIDialogBoxType.RaceLost, "gui_bad_news");
		sounds.Add(GUIDialogBoxType.CarDestroyed, "gui_bad_news");
		sounds.Add(GUIDialogBoxType.ItemsNotCollected, "gui_bad_news");
		sounds.Add(GUIDialogBoxType.TricksNotPerformed, "gui_bad_news");
	}
	
	// Use this for initialization
	void Start() 
	{
		Load();
		ShowDefaultPreset();
		
		SetupTranslates();
		SetupSounds();
		
		// Each key is the base plus a suffix, e.g. RaceLost gives race_lost_title and
		// race_lost_text.
		currentPreset.AddTranslate(ID_TITLE, translates[dialogBoxType] + "_title");
		currentPreset.AddTranslate(ID_TEXT, translates[dialogBoxType] + "_text");
		currentPreset.UpdateTranslates();
		
		if (sounds.ContainsKey(dialogBoxType))
		{
			GameManager.AudioManager.PlayGUISound(sounds[dialogBoxType]);
		}
	}
	
	// Exits the menu
	private void Exit(GUIDialogBoxResult res)
	{
		// Hides this dialog, not a newer one; instance is cleared before the callback only when it
		// is this dialog, so a dialog that the callback opens stays.
		if (instance == this)
			instance = null;
		// The callback below runs as soon as the hide starts, while this object still exists;
		// destruction waits in the coroutine.
		currentPreset.Hide();
		StartCoroutine(HideCoroutine());
		if (callback != null)
			callback(res);
	}
	
	public override void CustomButtonAction(string actionType, string actionParam)
	{
		// Unknown action types or params leave the dialog open; ok reports Yes, the same as yes.
		if (actionType == "action")
		{
			if (actionParam == "yes")
			{
				Exit(GUIDialogBoxResult.Yes);
			}
			else if (actionParam == "no")
			{
				Exit(GUIDialogBoxResult.No);
			}
			else if (actionParam == "ok")
			{
				Exit(GUIDialogBoxResult.Yes);
			}
			else if (actionParam == "autopilot")
			{
				Exit(GUIDialogBoxResult.Autopilot);
			}
		}	
	}
	
	/// <summary>
	/// Fields are set right after AddComponent and before Unity calls Start, which reads them;
	/// instance always refers to the newest dialog, so Hide and IsActive track only that one.
	/// </summary>
	private static void Show(string dialogBoxPresetName, GUIDialogBoxType dialogBoxType, GUIDialogBoxCallback callback)
	{
		GameObject go = new GameObject("GUIDialogBox");
		instance = go.AddComponent<GUIDialogBox>();
		instance.presets = new string[] { dialogBoxPresetName };
		instance.dialogBoxType = dialogBoxType;
		instance.callback = callback;
	}
	
	public static void ShowDecisionDialog(GUIDialogBoxType dialogBoxType, GUIDialogBoxCallback callback)
	{
		Show(DECISION_DIALOG_BOX_PRESET_NAME, dialogBoxType, callback);
	}
	
	public static void ShowConfirmDialog(GUIDialogBoxType dialogBoxType, GUIDialogBoxCallback callback)
	{
		Show(CONFIRM_DIALOG_BOX_PRESET_NAME, dialogBoxType, callback);
	}
	
	public static void ShowInfoDialog(GUIDialogBoxType dialogBoxType)
	{
		Show(INFO_DIALOG_BOX_PRESET_NAME, dialogBoxType, null);
	}
	
	public static void ShowDecisionAutopilotDialog(GUIDialogBoxType dialogBoxType, GUIDialogBoxCallback callback)
	{
		Show(DECISION_AUTOPILOT_DIALOG_BOX_PRESET_NAME, dialogBoxType, callback);
	}

	/// <summary>
	/// Unlike Exit, this closes the dialog without calling its callback.
	/// </summary>
	public static void Hide()
	{
		if (instance == null)
		{
			return;
		}
		
		instance.currentPreset.Hide();
		instance.StartCoroutine(instance.HideCoroutine());
		instance = null;
	}

	/// <summary>
	/// Polls every half second until the preset's item animations finish, then clears the preset
	/// and destroys the object.
	/// </summary>
	private IEnumerator HideCoroutine()
	{
		while (currentPreset.MovingItemsInProgress)
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		Clear();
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
