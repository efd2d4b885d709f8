/*
 * Sets up the stats dialog from the current player profile. It shows the go-to-garage hint when
 * the car is out of nitro, and shows the garage button and a bouncing attention marker when new
 * items are unlocked.
 */
using UnityEngine;

public class GUIScriptStatsDialog : GUIScript
{
	private GUIBouncingItem bouncingAttention;
	
	public override void Init(GUIPresetManager manager, GUIPreset preset)
	{
		base.Init (manager, preset);
		
		bool show = PlayerProfile.Current.CarSetup.OutOfNitro;
		preset.EnableGameplay("stats_goto_garage_bg", show);
		preset.EnableGameplay("stats_goto_garage_text", show);
		
		bool newItemsUnlocked = PlayerProfile.Current.NewItemsUnlocked;
		preset.EnableGameplay("stats_garage",	newItemsUnlocked);
		preset.EnableGameplay("stats_attention", newItemsUnlocked);
		
		if (newItemsUnlocked)
		{			
			this.bouncingAttention = new GUIBouncingItem(preset.GetItem("stats_attention"), preset, GUIBouncingItem.BounceType.Up);
		}
	}
	
	public void Bounce()
	{
		// Bounce does nothing unless Init found new items unlocked and created the marker.
		if (this.bouncingAttention != null)
		{
			this.bouncingAttention.StartBouncing();
		}
	}
}
