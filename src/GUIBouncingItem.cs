/*
 * Animates an item's screen rect in a decaying oscillation in one direction, either for a given
 * number of bounces or until stopped. Bounce starts a coroutine on the GUI manager. The bouncing
 * flag blocks a second coroutine from starting, and Stop clears it so the running loop exits. The
 * coroutine first waits until any move of the same item, tracked by the preset, has finished. At
 * the end it restores the original rect unless the item is still moving.
 */
using UnityEngine;
using System.Collections;

public class GUIBouncingItem
{
	private IGUIItem item;
	private GUIPreset preset;
	private const float bounceDuration = 2.0f;
	private bool bouncing = false;
	private BounceType bounceType;
	
	//special
	public string clipName = string.Empty;//sound clip to play on bounce
	
	public enum BounceType
	{
		Up,
		Down,
		Left,
		Right
	}
	
	public GUIBouncingItem(IGUIItem item, GUIPreset preset, BounceType bounceType)
	{
		this.item = item;
		this.preset = preset;
		this.bounceType = bounceType;
	}
	
	public void Bounce(int count)
	{
		if(bouncing)
			return;
		
		bouncing = true;
		GameManager.GUIManager.StartCoroutine(BouncingCoroutine(count));
	}
	
	public void Bounce()
	{
		Bounce(1);
	}
	
	public void StartBouncing()
	{
		// A count of -1 removes the limit, so the loop runs until Stop is called or the item or
		// preset is disabled.
		Bounce(-1);
	}
	
	public void Stop()
	{
		bouncing = false;
	}
	
	private float BounceCurve(float t)
	{
		// Oscillates between 0 and 1 with a frequency that rises over time and is damped by (1 -
		// t)^4, so the offset is zero at t = 0 and at t = 1. At t = 0.5 the damping factor is
		// already down to 0.0625.
		return ((- Mathf.Cos(t * Mathf.PI * 12.0f * (1.0f + t * 2.0f)) + 1.0f) * 0.5f) * Mathf.Pow(1.0f - t, 4.0f);
	}
	
	/// <summary>
	/// The largest displacement is half the item's size along the bounce axis; for example, an item
	/// 100 pixels high moves up to 50 pixels for Up or Down.
	/// </summary>
	private float GetOffset(Rect initRect)
	{
		switch(bounceType)
		{
			case BounceType.Up: return initRect.height * 0.5f;
			case BounceType.Down: return initRect.height * 0.5f;
			case BounceType.Left: return initRect.width * 0.5f;
			case BounceType.Right: return initRect.width * 0.5f;
			
			default: return 0.0f;
		}
	}

	private Rect UpdateRect(Rect initRect, float t)
	{
		t = BounceCurve(t);
		
		Rect rect = initRect;
		
		switch(bounceType)
		{
			case BounceType.Up: rect.y -= GetOffset(initRect) * t; break;
			case BounceType.Down: rect.y += GetOffset(initRect) * t; break;
			case BounceType.Left: rect.x -= GetOffset(initRect) * t; break;
			case BounceType.Right: rect.x += GetOffset(initRect) * t; break;
			
			default: break;
		}
			
		return rect;
	}
	
	private IEnumerator BouncingCoroutine(int count)
	{
		GUIMovingItem movingItem = preset.GetMovingItem(item);
		
		while(movingItem != null && movingItem.IsMoving && !movingItem.Finished && bouncing)
			yield return null;

		Rect initRect = item.ScreenRect;
		
		while(bouncing && item.FullyEnabled && preset.Enabled && (count == -1 || count > 0))
		{
			if(clipName != null)
				GameManager.AudioManager.PlayGUISound(clipName);
				

			float timeStart = GameManager.GameTime;
			
			while(bouncing && item.FullyEnabled && preset.Enabled && GameManager.GameTime - timeStart < bounceDuration)
			{
				float t = (GameManager.GameTime - timeStart) / bounceDuration;
				
				item.ScreenRect = UpdateRect(initRect, t);
				
				yield return null;
			}
			
			if(count != -1)
				count--;
		}

		if(movingItem == null ||!movingItem.IsMoving)
			item.ScreenRect = initRect;
		
		bouncing = false;
		
		yield return null;
	}
}
