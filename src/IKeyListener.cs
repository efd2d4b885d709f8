/*
 * Key listener whose press and hold handlers each return a bool, and which reports a
 * ListenerPriority.
 */
using UnityEngine;

public interface IKeyListener {

	bool KeyPressed(MyKey key, MyKeyFunction keyFunction);
	bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction);
	ListenerPriority Priority { get;}

}
