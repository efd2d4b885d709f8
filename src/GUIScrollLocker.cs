/*
 * Snaps a scroll box so that the registered item nearest a center position lines up with it after
 * the finger is lifted. ProcessTouch adds up the signed drag along the scroll axis between touch
 * begin and touch end. LockScroll then picks the nearest item, steps one item back or forward if
 * the drag passed the threshold, and converts the remaining pixel distance into a target progress.
 * A coroutine moves progress toward that target each frame until it is reached or a new touch
 * begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScrollLocker : IGUIGroupScrollObserver
{
	private const float scrollSpeed = 1.0f;
	private GUIManager parent;
	private IGUIScrollBox scrollBox;
	private Vector2 centerPosition;
	private float scrollTreshold;
	private bool finishing;
	private float scrollDelta;
	private float scrollAbsDelta;
	private float targetProgress;
	
	private List<IGUIItem> lockedItems = new List<IGUIItem>();
	
	public GUIScrollLocker(GUIPreset preset, IGUIScrollBox scrollBox, Vector2 centerPosition, float scrollTreshold)
	{
		this.parent = preset.Parent;
		this.scrollBox = scrollBox;
		this.centerPosition = centerPosition;
		// The threshold is given as a fraction of the screen size along the scroll axis; for
		// example, 0.1 in a horizontal box on a 1024-wide screen gives 102.4 pixels.
		this.scrollTreshold = scrollTreshold * (scrollBox.ScrollBoxType == GUIScrollBoxType.Horizontal ? parent.ProfileManager.ScreenWidth : parent.ProfileManager.ScreenHeight);
	}

	public void ProcessTouch(GUIButton button, MyTouch touch)
	{
		if(touch.phase == TouchPhase.Began)
		{
			// Clearing finishing ends any snap coroutine still running from the previous release,
			// so the finger takes over.
			finishing = false;
			
			scrollDelta = 0.0f;
			scrollAbsDelta = 0.0f;
		}
		else if(touch.phase == TouchPhase.Moved)
		{
			if(scrollBox.ScrollBoxType == GUIScrollBoxType.Horizontal)
			{
				scrollDelta += touch.deltaPosition.x;
				scrollAbsDelta += Mathf.Abs(touch.deltaPosition.x);
			}
			else
			{
				scrollDelta += touch.deltaPosition.y;
				scrollAbsDelta += Mathf.Abs(touch.deltaPosition.y);
			}
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			LockScroll();
	}
	
	private int GetNearestItemIndex()
	{
		// Returns -1 when no items are registered. Among equally near items the first one wins,
		// since only a strictly smaller distance replaces it. Distance is measured from the item's
		// left or top edge, not its center.
		int result = -1;
		float minDeltaValue = float.MaxValue;

		for(int i=0; i<lockedItems.Count; i++)
		{
			IGUIItem item = lockedItems[i];
			
			float deltaValue = scrollBox.ScrollBoxType == GUIScrollBoxType.Horizontal ?
							   Mathf.Abs(item.ScreenRect.x - centerPosition.x) : Mathf.Abs(item.ScreenRect.y - centerPosition.y);
			
			if(deltaValue < minDeltaValue)
			{
				result = i;
				minDeltaValue = deltaValue;
			}
		}

		return result;
	}

	public void LockScroll()
	{
		int index = GetNearestItemIndex();
		
		if(index != -1)
		{
			IGUIItem item = lockedItems[index];
			
			if(scrollBox.ScrollBoxType == GUIScrollBoxType.Horizontal)
			{
				//if delta is greater that treshold - move scroll on one item back
				if(Mathf.Abs(scrollDelta) > scrollTreshold)
				{
					// If the drag was positive and the nearest item lies past the center, the
					// previous item is chosen instead, unless the nearest one is already first. A
					// negative drag mirrors this toward the next item, stopping at the last one.
					if(scrollDelta > 0.0f)
					{
						if(item.ScreenRect.x > centerPosition.x && index > 0)
						{
							index--;
							item = lockedItems[index];
						}
					}
					else if(scrollDelta < 0.0f)
					{
						if(item.ScreenRect.x < centerPosition.x && index < lockedItems.Count - 1)
						{
							index++;
							item = lockedItems[index];
						}
					}
				}
	
				// The pixel distance to center is turned into progress units through the scroll
				// range; with a zero range (content fits) there is nothing to scroll.
				targetProgress = scrollBox.Range.x != 0 ? scrollBox.Progress + (item.ScreenRect.x - centerPosition.x) / scrollBox.Range.x : scrollBox.Progress;
			}
			else
			{
				//if delta is greater that treshold - move scroll on one item back
				if(Mathf.Abs(scrollDelta) > scrollTreshold)
				{
					if(scrollDelta > 0.0f)
					{
						if(item.ScreenRect.y > centerPosition.y && index > 0)
						{
							index--;
							item = lockedItems[index];
						}
					}
					else if(scrollDelta < 0.0f)
					{
						if(item.ScreenRect.y < centerPosition.y && index < lockedItems.Count - 1)
						{
							index++;
							item = lockedItems[index];
						}
					}
				}
	
				targetProgress = scrollBox.Range.y != 0 ? scrollBox.Progress + (item.ScreenRect.y - centerPosition.y) / scrollBox.Range.y : scrollBox.Progress;
			}
	
			// Started on the GUI manager, since coroutines need a MonoBehaviour to run. LockScroll
			// can also be called without a new drag, in which case it uses the delta left over
			// from the last touch.
			parent.StartCoroutine(LockScrollCoroutine());
		}
		else//just doesn't scroll
			targetProgress = scrollBox.Progress;
	}
	
	private IEnumerator LockScrollCoroutine()
	{
		finishing = true;

		float currentProgress = scrollBox.Progress;
		
		while(finishing)
		{
			// scrollSpeed * Time.deltaTime is the step passed to Mathfx.GoTo each frame. The loop
			// ends once progress is approximately equal to the target.
			currentProgress = Mathfx.GoTo(currentProgress, targetProgress, scrollSpeed * Time.deltaTime);
			
			scrollBox.Progress = currentProgress;

			finishing = !Mathf.Approximately(currentProgress, targetProgress);
			
			yield return null;
		}

		yield return null;
	}
	
	public void AddItem(IGUIItem item)
	{
		lockedItems.Add(item);
	}

	public void Clear()
	{
		lockedItems.Clear();
	}
}
