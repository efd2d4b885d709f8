/*
 * Touch listener with begin, continue and end handlers, of which only BeginTouch returns a bool,
 * plus a priority.
 */
using UnityEngine;

public interface ITouchListener {

	bool BeginTouch(MyTouch touch);
    void ContinueTouch(MyTouch touch);
	void EndTouch(MyTouch touch);
	ListenerPriority Priority { get;}

}
