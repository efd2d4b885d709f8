/*
 * Lets one finger slide across a group of buttons and press whichever button it is over, acting as
 * a high-priority touch listener registered with the input manager. Only the first touch that
 * lands on a button is followed, and its ID is kept until that touch ends. Each button's
 * descriptor turns the finger leaving its rect into a synthetic Ended touch and entering it into a
 * synthetic Began touch. This way the buttons receive ordinary press and release events.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUISmoothButtons : ITouchListener
{
	private class Descriptor
	{
		private GUIButton button;
		private bool pushed;

		public Descriptor(GUIButton button)
		{
			this.button = button;
			pushed = false;
		}
		
		public bool BeginTouch(MyTouch touch)
		{
			if(button.ButtonRect.Contains(touch.position))
			{
				button.ProcessTouch(touch);
				pushed = true;
				
				return true;
			}
			
			return false;
		}

		public void ContinueTouch(MyTouch touch)
		{
			if(pushed)
			{
				//if went outside
				if(!button.ButtonRect.Contains(touch.position))
				{
					MyTouch clonedTouch = touch.Clone();
					clonedTouch.phase = TouchPhase.Ended;
					
					button.ProcessTouch(clonedTouch);
					
					pushed = false;
				}
				else//simply continue event
					button.ProcessTouch(touch);
			}
			else
			{
				//if went inside
				if(button.ButtonRect.Contains(touch.position))
				{
					MyTouch clonedTouch = touch.Clone();
					clonedTouch.phase = TouchPhase.Began;
					
					button.ProcessTouch(clonedTouch);
					
					pushed = true;
				}
			}
		}

		public void EndTouch(MyTouch touch)
		{
			if(!pushed)
				return;

			button.ProcessTouch(touch);

			pushed = false;
		}
	}
	
	private List<Descriptor> descriptors = new List<Descriptor>();
	/// <summary>
	/// -1 means no touch is being tracked.
	/// </summary>
	private int touchID = -1;

	public GUISmoothButtons()
	{
	}

	public void Init()
	{
		GameManager.InputManager.Register(this);
	}

	public void DeInit()
	{
		GameManager.InputManager.Remove(this);
	}

	public void Add(GUIButton button)
	{
		descriptors.Add(new Descriptor(button));
	}

	public bool BeginTouch(MyTouch touch)
	{
		//if already have touch - do nothing
		if(touchID != -1)
			return false;
		
		bool hit = false;

		foreach(Descriptor descriptor in descriptors)
			hit |= descriptor.BeginTouch(touch);
		
		if(hit)
			touchID = touch.id;

		return hit;
	}

	public void ContinueTouch(MyTouch touch)
	{
		if(touch.id != touchID)
			return;

		foreach(Descriptor descriptor in descriptors)
			descriptor.ContinueTouch(touch);
	}

	public void EndTouch(MyTouch touch)
	{
		if(touch.id != touchID)
			return;

		foreach(Descriptor descriptor in descriptors)
			descriptor.EndTouch(touch);
		
		touchID = -1;
	}
	
	public ListenerPriority Priority
	{
		get { return ListenerPriority.High; }
	}
}
