/*
 * Contract for objects that handle a recognised gesture direction.
 */
using UnityEngine;

public interface IGesturesListener {

	void ProcessGesture(GestureType gestureType);

}
