/*
 * GUI item with a slider type, a progress value and button touch handling.
 */
using UnityEngine;

public interface IGUISlider : IGUIItem {

	GUISliderType SliderType { get;set;}
	float Progress { get;set;}
	void ProcessTouch(GUIButton button, MyTouch touch);

}
