/*
 * Slides an item between its base rect and a spot just off screen, in or out, over a fixed 0.25
 * seconds along an ease-out curve. Init or RecalculateInitAndTargetRect records the current rect
 * as the base and derives the off-screen start and end rects from it. Reset sets the direction and
 * a start time shifted by delayOn or delayOff. Update must then run every frame to write the
 * interpolated rect to the item and to fire finishedCallback once the duration has passed. The
 * clock is Time.time or the game time, depending on globalTime.
 */
using UnityEngine;

[System.Serializable]
public class GUIMovingItem
{
	public enum InitialPosition
	{
		Current = 0,//use item current position as initial
		Left = 1,//move item to right
		Right = 2,//move item to left
		Up = 3,//move item to bottom
		Down = 4,//move item to top
		LeftToRight = 5,
		RightToLeft = 6,
		TopDown = 7,
		BottomUp = 8
	}
	
	public const float duration = 0.25f;
	/// <summary>
	/// Extra pixels past the screen edge, so the item is fully hidden when it is off screen.
	/// </summary>
	private const int border = 30;

	private IGUIItem item;
	private Rect initRect;
	private Rect baseRect;
	private Rect targetRect;
	public float delayOn;//delay before moving in
	public float delayOff;//delay before moving out
	private float timeStart;
	private int direction;
	private InitialPosition initPosition;
	private bool finished = true;//item moved, nothing to do
	
	//special
	public GUIMovingItemCallback finishedCallback;
	public bool globalTime = true;

	public GUIMovingItem(GUIPreset preset, Rect rect, InitialPosition initPosition, float delayOn, float delayOff)
	{
		// Wraps the bare rect in a GUIRect so the same movement logic can drive it without a
		// separate visible item.
		item = new GUIRect(preset, "dummy", GUIPositionType.CenterScale, rect);
		this.initPosition = initPosition;
		this.delayOn = delayOn;
		this.delayOff = delayOff;
	}

	public GUIMovingItem(GUIPreset preset, float x, float y, float w, float h, InitialPosition initPosition, float delayOn, float delayOff):this(preset, new Rect(x, y, w, h), initPosition, delayOn, delayOff)
	{
	}
	
	public GUIMovingItem(GUIPreset preset, IGUIItem item, InitialPosition initPosition, float delayOn, float delayOff)
	{
		this.item = item;
		this.initPosition = initPosition;
		this.delayOn = delayOn;
		this.delayOff = delayOff;
	}
	
	public void Init(GUIManager parent, bool setInitRect)
	{
		item.InitProfile(parent.ProfileManager);
		
		baseRect = item.ScreenRect;
		
		CalculateInitAndTargetRect(parent);

		if(setInitRect)
			item.ScreenRect = initRect;
	}
	
	public void RecalculateInitAndTargetRect(GUIManager parent)
	{
		baseRect = item.ScreenRect;
		CalculateInitAndTargetRect(parent);
	}

	private void CalculateInitAndTargetRect(GUIManager parent)
	{
		initRect = baseRect;
		targetRect = baseRect;
		
		// initRect is where moving in starts and targetRect is where moving out ends. The
		// single-side values put both at the same off-screen spot, while the two-way values enter
		// on one side and leave by the opposite one. For example, LeftToRight with a 100-wide item
		// starts at x = -130 and exits at ScreenWidth + 30. Current leaves both equal to the base
		// rect.
		switch(initPosition)
		{
			case InitialPosition.Left:
				initRect.x = - initRect.width - border;
				targetRect.x = - targetRect.width - border;
			break;
			
			case InitialPosition.Right:
				initRect.x = parent.ProfileManager.ScreenWidth + border;
				targetRect.x = parent.ProfileManager.ScreenWidth + border;
			break;
			
			case InitialPosition.Up:
				initRect.y = - initRect.height - border;
				targetRect.y = - targetRect.height - border;
			break;
			
			case InitialPosition.Down:
				initRect.y = parent.ProfileManager.ScreenHeight + border;
				targetRect.y = parent.ProfileManager.ScreenHeight + border;
			break;
			
			case InitialPosition.LeftToRight:
				initRect.x = - initRect.width - border;
				targetRect.x = parent.ProfileManager.ScreenWidth + border;
			break;
			
			case InitialPosition.RightToLeft:
				initRect.x = parent.ProfileManager.ScreenWidth + border;
				targetRect.x = - targetRect.width - border;
			break;
			
			case InitialPosition.TopDown:
				initRect.y = - initRect.height - border;
				targetRect.y = parent.ProfileManager.ScreenHeight + border;
			break;
			
			case InitialPosition.BottomUp:
				initRect.y = parent.ProfileManager.ScreenHeight + border;
				targetRect.y = - targetRect.height - border;
			break;

			default: break;
		}
	}

	private float CurrentTime
	{
		get { return globalTime ? Time.time : GameManager.GameTime; }
	}
	
	/// <summary>
	/// Returns false only when a move toward the requested side has already begun: direction 1 with
	/// progress above 0 when enabling, or direction -1 with progress below 1 when disabling.
	/// </summary>
	public bool NeedReset(bool enabled)
	{
		//don't need to change side - don't need reset
		if(enabled)
			if(Direction != 1 || !(Progress > 0.0f))
				return true;

		//don't need to change side - don't need reset
		if(!enabled)
			if(Direction != -1 || !(Progress < 1.0f))
				return true;

		return false;
	}

	public void Reset(bool enabled)
	{
		if(enabled)//moving in
		{
			timeStart = CurrentTime + delayOn;
			direction = 1;//1 - in, -1 - out
		}
		else//moving out
		{
			timeStart = CurrentTime + delayOff;
			direction = -1;//1 - in, -1 - out
		}

		finished = false;
	}

	public void Update()
	{
		// The finish is reported only once, because finished stays true until the next Reset. The
		// callback receives 1 after moving in and 0 after moving out.
		if(!finished)
			if(CurrentTime - timeStart > duration)
			{
				finished = true;

				if(finishedCallback != null)
					finishedCallback(direction == 1 ? 1.0f : 0.0f);
			}
		
		// Written on every call, even after finishing, so the item keeps the end rect of its last
		// move.
		item.ScreenRect = Rect;
	}
	
	public bool IsMoving
	{
		get
		{
			return Direction == 1 && Progress < 1.0f || Direction == -1 && Progress > 0.0f;			
		}
	}
	
	public bool Finished
	{
		get { return finished; }
	}
	
	private static float ProgressCurve(float t)
	{
		// Ease-out curve: halfway through the time (t = 0.5) the item has covered 1 - 0.0625 =
		// 0.9375 of the distance.
		return 1.0f - Mathf.Pow(1.0f - t, 4.0f);
	}
	
	public float Progress
	{
		get
		{
			// When moving out, progress runs from 1 down to 0, so Rect goes from baseRect back to
			// targetRect. Before timeStart is reached, the clamp holds progress at its starting
			// value, which makes the delays work.
			if(direction == 1)
				return Mathf.Clamp01((CurrentTime - timeStart) / duration);
			else
				return 1.0f - Mathf.Clamp01((CurrentTime - timeStart) / duration);
		}
	}
	
	public int Direction
	{
		get { return direction; }
	}

	public Rect Rect
	{
		get
		{
			if(direction == 1)
				return Helpers.Lerp(initRect, baseRect, ProgressCurve(Progress));
			else
				return Helpers.Lerp(targetRect, baseRect, ProgressCurve(Progress));
		}
	}

	public string ID
	{
		get { return item.ID; }
	}
	
	public IGUIItem Item
	{
		get { return item; }
	}
}
