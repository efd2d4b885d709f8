/*
 * Receives button touches with the same ProcessTouch signature that IGUIGroup uses.
 */
using UnityEngine;

public interface IGUIGroupScrollObserver {

	void ProcessTouch(GUIButton button, MyTouch touch);

}
