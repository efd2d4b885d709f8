/*
 * GUI item that shows a progress value, with a bar type and a progress sprite.
 */
using UnityEngine;

public interface IGUIProgressBar : IGUIItem {

	GUIProgressBarType ProgressBarType { get;set;}
	float Progress { get;set;}
	IGUISprite ProgressSprite { get;set;}

}
