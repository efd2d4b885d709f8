/*
 * Loads each preset name listed in presets into a GUIPreset, registers it with the GUIManager
 * taken from GameManager, and tracks at most one preset as current. Load() must run before the
 * rest, since it sets parent; Clear does nothing until then. SwitchPreset hides the current
 * preset, shows the target and pushes the old name onto presetsHistory, which
 * SwitchToPreviousPreset pops as a back stack. Subclasses override the empty virtual hooks to
 * handle button, slider, group and scroll-box events or to take over switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIPresetManager : MonoBehaviour
{
	public string[] presets = new string[0];
	private Dictionary<string, GUIPreset> loadedPresets = new Dictionary<string, GUIPreset>();
	protected GUIPreset currentPreset = null;
	protected List<string> presetsHistory = new List<string>();
	protected GUIManager parent;
	public GUIDrawMode drawMode = GUIDrawMode.SpriteManager;
	
	/// <summary>
	/// Prefers a device-specific asset, then the plain name, and the profile ID records which one
	/// was found. For "menu" on a non-iPad it tries "menu_iphone" (profile iPhone4G), then "menu"
	/// (profile iPhone); if neither exists it logs and registers nothing.
	/// </summary>
	private void Load(string presetName)
	{
		GUIProfileID profileID = GUIProfileID.iPhone;
		TextAsset data = null;
		
		if (parent.ProfileManager.IsIPad)
		{
			data = GUIManager.LoadPresetData(presetName + "_ipad");
			if (data != null)
			{
				profileID = GUIProfileID.iPad;
			}
		}
		else
		{
			data = GUIManager.LoadPresetData(presetName + "_iphone");
			if (data != null)
			{
				profileID = GUIProfileID.iPhone4G;
			}
		}
		
		if (data == null)
		{
			data = GUIManager.LoadPresetData(presetName);
		}
		
		if (data == null)
		{
			Debug.Log("GUIPresetManager.Load: can't load preset: " + presetName);
			return;
		}
		
		GUIPreset preset = new GUIPreset(parent, this, presetName, profileID);
		
		GUIPresetLoader loader = new GUIPresetLoader(preset);
		loader.Load(data);
		
		parent.AddGUIPreset(preset);
		
		// Keyed by preset.ID; adding a second preset whose ID is already present makes
		// Dictionary.Add throw.
		loadedPresets.Add(preset.ID, preset);
	}
	
	public void Load()
	{
		parent = GameManager.GUIManager;
		
		foreach (string preset in presets)
		{
			Load(preset);
		}
	}
	
	public void ShowDefaultPreset()
	{
		if (presets.Length > 0)
		{
			SwitchPreset(presets[0]);
		}
	}
	
	public void Clear()
	{
		if (parent == null)
		{
			return;
		}
		
		// Removes every loaded preset from the parent but leaves presetsHistory as it is.
		foreach (KeyValuePair<string, GUIPreset> pair in loadedPresets)
		{
			parent.RemoveGUIPreset(pair.Value);
		}
		
		loadedPresets.Clear();
		currentPreset = null;
	}
	
	public GUIPreset GetPreset(string id)
	{
		GUIPreset tmp;
		
		if (loadedPresets.TryGetValue(id, out tmp))
		{
			return tmp;
		}
		
		return null;
	}
	
	public void SwitchPreset(string presetName, bool addCurrentToHistory)
	{
		// A subclass returning true takes over the switch, and nothing else happens here.
		if (OnPresetSwitch(presetName))
		{
			return;
		}
		
		if (currentPreset != null)
		{
			// Re-selecting the shown preset, or switching while its items are moving, is ignored
			// and leaves history untouched.
			if (currentPreset.Name == presetName || currentPreset.MovingItemsInProgress)
			{
				return;
			}
			
			if (addCurrentToHistory)
			{
				// Dropping the target's name first keeps the page being opened off the stack: with
				// history [A, B] and current C, switching to B leaves [A, C].
				presetsHistory.Remove(presetName);
				presetsHistory.Add(currentPreset.Name);
			}
			
			currentPreset.Hide();
		}
		
		// On a miss TryGetValue has already set currentPreset to null, so after a failed switch
		// nothing is current and the old preset stays hidden.
		if (loadedPresets.TryGetValue(presetName, out currentPreset))
		{
			currentPreset.UpdateTranslates();
			currentPreset.Show();
		}
		else
		{
			currentPreset = null;
			Debug.Log("GUIPresetManager.SwitchPreset: can't find preset with name: " + presetName);
		}
	}
	
	public void SwitchPreset(string presetName)
	{
		SwitchPreset(presetName, true);
	}
	
	public void ShowPreset(string presetName)
	{
		GUIPreset preset = GetPreset(presetName);
		
		if (preset != null)
		{
			preset.Show();
		}
	}
	
	public void ShowCurrentPreset()
	{
		if (currentPreset != null)
		{
			currentPreset.Show();
		}
	}
	
	public void HidePreset(string presetName)
	{
		GUIPreset preset = GetPreset(presetName);
		
		if (preset != null)
		{
			preset.Hide();
		}
	}
	
	public void HideCurrentPreset()
	{
		if (currentPreset != null)
		{
			currentPreset.Hide();
		}
	}
	
	/// <summary>
	/// Pops the last name and switches without pushing the current one, so repeated back steps walk
	/// down the stack; returns false when it is empty. While the current preset's items move, the
	/// switch would be ignored, so the name stays for a later back step.
	/// </summary>
	public bool SwitchToPreviousPreset()
	{
		if (presetsHistory.Count > 0)
		{
			if (currentPreset != null && currentPreset.MovingItemsInProgress)
			{
				return true;
			}
			
			string presetName = presetsHistory[presetsHistory.Count - 1];
			
			presetsHistory.RemoveAt(presetsHistory.Count - 1);
			
			SwitchPreset(presetName, false);
			
			return true;
		}
		
		return false;
	}
	
	public void LoadScene(string sceneName)
	{
		if (currentPreset != null)
		{
			currentPreset.Hide();
		}
		
		GameManager.LoadLevel(sceneName);
	}
	
	public virtual void CustomButtonAction(string actionType, string actionParam)
	{
	}
	
	public virtual void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam)
	{
	}
	
	public virtual void SliderMove(IGUISlider slider)
	{
	}
	
	public virtual void GroupMove(IGUIGroup group_)
	{
	}
	
	public virtual void ScrollBoxMove(IGUIScrollBox scrollBox)
	{
	}
	
	protected virtual bool OnPresetSwitch(string presetName)
	{
		return false;
	}
	
	public virtual void OnPresetShow(string presetName)
	{
	}
}
