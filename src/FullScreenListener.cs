using UnityEngine;

/// <summary>
/// Claims every new touch, wherever it lands, and hands each phase of it to the callback. Highest
/// priority puts it before the GUI, so a tap on a button reaches it too.
/// </summary>
public class FullScreenListener : ITouchListener
{
	private FullScreenListenerCallback callback;

	public FullScreenListener(FullScreenListenerCallback callback)
	{
		this.callback = callback;
	}

	public bool BeginTouch(MyTouch touch)
	{
		callback(touch);
		return true;
	}

	public void ContinueTouch(MyTouch touch)
	{
		callback(touch);
	}

	public void EndTouch(MyTouch touch)
	{
		callback(touch);
	}

	public ListenerPriority Priority
	{
		get { return ListenerPriority.Highest; }
	}
}
