/*
 * Shows a pushed sprite on an image while a button is held, through the button's hold callback.
 * When the touch ends or is canceled, it restores the sprite the image had at construction.
 */
using UnityEngine;

public class GUIButtonPushObserver
{
	private IGUIImage image;
	private IGUISprite spriteDefault;
	private IGUISprite spritePushed;
	
	public GUIButtonPushObserver(IGUIButton button, IGUIImage image, IGUISprite spritePushed)
	{
		this.image = image;
		this.spriteDefault = image.Sprite;
		this.spritePushed = spritePushed;
		
		button.HoldTouchCallback += ButtonCallback;
	}
	
	private void ButtonCallback(GUIButton sender, MyTouch touch)
	{
		if(touch.phase == TouchPhase.Began)
			image.Sprite = spritePushed;
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			image.Sprite = spriteDefault;
	}
}
