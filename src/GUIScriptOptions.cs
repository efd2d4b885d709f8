/*
 * Shows the options screen's current settings: which of three control schemes is selected, and
 * whether sound and music are on. Init looks up the selection markers and the on and off sprites
 * once and then calls UpdateButtons. UpdateButtons sets marker visibility and swaps sprites from
 * PlayerProfile.Current, and can be called again after a setting changes.
 */
using UnityEngine;

public class GUIScriptOptions : GUIScript
{
	
	IGUIImage	imageControl1Selected;
	IGUIImage	imageControl2Selected;
	IGUIImage	imageControl3Selected;
	IGUIImage	imageSound;
    IGUISprite  spriteSoundOn;
    IGUISprite  spriteSoundOff;
	IGUIImage	imageMusic;
    IGUISprite  spriteMusicOn;
    IGUISprite  spriteMusicOff;
	
	
	public override void Init(GUIPresetManager manager, GUIPreset preset)
	{
		base.Init(manager, preset);
		
		imageControl1Selected = preset.GetImage("options_ct1_select");
		imageControl2Selected = preset.GetImage("options_ct2_select");
		imageControl3Selected = preset.GetImage("options_ct3_select");
		// The sound and music images are found by their "on" item ids, and UpdateButtons later
		// switches them between the on and off sprites.
		imageSound = preset.GetImage("options_sound_on");
        spriteSoundOn = preset.GetSprite("options_sound_on");
        spriteSoundOff = preset.GetSprite("options_sound_off");
        imageMusic = preset.GetImage("options_music_on");
        spriteMusicOn = preset.GetSprite("options_music_on");
        spriteMusicOff = preset.GetSprite("options_music_off");
        UpdateButtons();
	}
	
	public void UpdateButtons()
	{
		PlayerProfile profile = PlayerProfile.Current;
		imageControl1Selected.GameplayEnabled = profile.ControlType == ControlType.Buttons1;
		// Only the second marker is null-checked, so a preset may lack it; the first and third
		// markers must exist.
		if (imageControl2Selected != null) {
			imageControl2Selected.GameplayEnabled = profile.ControlType == ControlType.Buttons2;
        }
		imageControl3Selected.GameplayEnabled = profile.ControlType == ControlType.Tilt;
        imageSound.Sprite = profile.UseSound ? spriteSoundOn : spriteSoundOff;
        // Music counts as on for any volume above zero, so a volume of 0.01 still shows the on
        // sprite.
        imageMusic.Sprite = profile.MusicVolume > 0.0f ? spriteMusicOn : spriteMusicOff;
	}
}
