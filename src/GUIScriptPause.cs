/*
 * Keeps the pause screen's sound and music buttons showing the on or off sprite that matches the
 * player profile.
 */
using UnityEngine;

public class GUIScriptPause : GUIScript {
	
	// Sound & Music
	IGUIImage imageSound;
	IGUISprite spriteSoundOn;
	IGUISprite spriteSoundOff;
	IGUIImage imageMusic;
	IGUISprite spriteMusicOn;
	IGUISprite spriteMusicOff;

	public GUIScriptPause() : base() {
	}

	public override void Init(GUIPresetManager manager, GUIPreset preset) {
		base.Init (manager, preset);
		
		imageSound = preset.GetImage("pause_sound");
		spriteSoundOn = preset.GetSprite("pause_sound");
		spriteSoundOff = preset.GetSprite("pause_sound_off");
		imageMusic = preset.GetImage("pause_music");
		spriteMusicOn = preset.GetSprite("pause_music");
		spriteMusicOff = preset.GetSprite("pause_music_off");
		UpdateButtonSprites();
	}
	
	/// <summary>
	/// Call this after changing UseSound or MusicVolume. Any music volume above zero shows as on.
	/// </summary>
	public void UpdateButtonSprites() {
		PlayerProfile playerProfile = PlayerProfile.Current;
		imageSound.Sprite = playerProfile.UseSound ? spriteSoundOn : spriteSoundOff;
		imageMusic.Sprite = playerProfile.MusicVolume > 0 ? spriteMusicOn : spriteMusicOff;
	}
}
