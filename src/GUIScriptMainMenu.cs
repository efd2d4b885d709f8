/*
 * Sets up the main menu preset. The attention marker shows only when the profile reports newly
 * unlocked items, and the more-games item is always hidden.
 */
using UnityEngine;

public class GUIScriptMainMenu : GUIScript {
	
	GUIBouncingItem bouncingAttention;
	
	public GUIScriptMainMenu() : base() {
	}
	
	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
		bool attentionEnabled = PlayerProfile.Current.NewItemsUnlocked;
		preset.EnableGameplay("mm_attention", attentionEnabled);
		if (attentionEnabled) {
			bouncingAttention = new GUIBouncingItem(preset.GetItem("mm_attention"), preset, GUIBouncingItem.BounceType.Up);
		}
		
		preset.EnableGameplay("mm_moregames", false);
	}
	
	public void Bounce() {
		// Bounce does nothing when no marker was created in Init.
		if (bouncingAttention != null) {
			bouncingAttention.StartBouncing();
		}
	}
}
