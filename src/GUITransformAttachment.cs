/*
 * Each Update centers the item on a world transform's position as projected by the GUI camera,
 * rounded to whole pixels. The y value is flipped because screen points count up from the bottom
 * while the GUI rect counts down from the top.
 */
using UnityEngine;

public class GUITransformAttachment
{
	private IGUIItem item;
	private Transform myTransform;
	private Camera myCamera;
	private float screenHeight;
	
	public GUITransformAttachment(GUIManager parent, IGUIItem item, Transform myTransform)
	{
		this.item = item;
		this.myTransform = myTransform;
		this.myCamera = parent.GUICamera;
		this.screenHeight = parent.ProfileManager.ScreenHeight;
	}
	
	public void Update()
	{
		Rect rect = item.ScreenRect;
		Vector2 screenPos = (Vector2)(myCamera.WorldToScreenPoint(myTransform.position));

		rect.x = Mathf.Round(screenPos.x - item.ScreenRect.width * 0.5f);
		rect.y = Mathf.Round(screenHeight - screenPos.y - item.ScreenRect.height * 0.5f);
		
		item.ScreenRect = rect;
	}
}
