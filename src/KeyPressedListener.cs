/*
 * Adapts a delegate to IKeyListener: key presses go to the callback, whose result decides whether
 * the key is consumed, while holds are never consumed.
 */
using UnityEngine;

public delegate bool KeyPressedListenerCallback(MyKey key);

public class KeyPressedListener: IKeyListener
{
	private ListenerPriority priority;
	private KeyPressedListenerCallback callback;

	public KeyPressedListener (ListenerPriority priority, KeyPressedListenerCallback callback)
	{
		this.priority = priority;
		this.callback = callback;
	}

	public bool KeyPressed (MyKey key, MyKeyFunction keyFunction)
	{
		// With no callback, presses pass on to the next listener.
		if(callback != null)
			return callback(key);

		return false;
	}

	public bool KeyHold (MyKey key, bool isOn, MyKeyFunction keyFunction)
	{
		return false;
	}

	public ListenerPriority Priority {
		get { return priority; }
	}
}
