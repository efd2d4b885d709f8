/*
 * Button contract with pushed and hold callbacks, plus two touch handlers that each return a bool.
 */
using UnityEngine;

public interface IGUIButton {

	GUIButtonCallback PushedCallback { get; set;}
    GUIButtonCallback HoldTouchCallback { get; set;}
	bool ProcessTouch(MyTouch touch);
	bool Pushed(MyTouch touch);

}
