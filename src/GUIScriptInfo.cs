/*
 * Initialises the info screen and refreshes its preset's translated texts.
 */
using UnityEngine;

public class GUIScriptInfo : GUIScript {
	
	public GUIScriptInfo() : base() {
	}
	
	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
        preset.UpdateTranslates();
	}
}
