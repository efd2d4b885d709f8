/*
 * Plays a named GUI sound when a touch begins on the button, and skips it when there is no audio
 * manager or the clip name is empty.
 */
using UnityEngine;

public class GUIButtonSoundObserver
{
	private string clipName = string.Empty;
	
	public GUIButtonSoundObserver(IGUIButton button, string clipName)
	{
		this.clipName = clipName;
		
		button.PushedCallback += ButtonCallback;
	}
	
	private void ButtonCallback(GUIButton sender, MyTouch touch)
	{
		if(touch.phase == TouchPhase.Began && GameManager.AudioManager != null && clipName != string.Empty)
			GameManager.AudioManager.PlayGUISound(clipName);
	}
}
