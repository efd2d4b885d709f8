/*
 * Base contract for GUI items: profile init and DeInit, an ID, a position type, four enable flags,
 * a screen rectangle, a draw layer and bounds.
 */
using UnityEngine;

public interface IGUIItem {

	void DeInit();
	void InitProfile(GUIProfileManager profileManager);

	string ID { get;}
	GUIPositionType PositionType { get;}
	bool Enabled { get; set; }
	bool GameplayEnabled { get; set; }
	bool FullyEnabled { get; set; }
	bool AlwaysEnabled { get; set; }
	Rect ScreenRect { get; set;}
	int DrawLayer { get;set;}
	Rect Bounds { get;set;}

}
