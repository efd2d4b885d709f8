/*
 * Fills the autopilot offer with the current job's price and the player's coins; GUIGameplay calls
 * Update whenever that preset appears.
 */
using UnityEngine;

public class GUIScriptAutopilotDialog : GUIScript
{
	public GUIScriptAutopilotDialog()
	{
	}
	
	public override void Init(GUIPresetManager manager, GUIPreset preset)
	{
		base.Init(manager, preset);
	}
	
	public void Update(Job currentJob)
	{
		preset.SetText("autoplay_price", GameManager.Data.GetAutopilotPrice(currentJob).ToString());
		preset.SetText("toolbar_info_coins", PlayerProfile.Current.Cash.ToString());
	}
}
