/*
 * Scrollable group with a box type, a progress value, a read-only range and a settable range
 * margin.
 */
using UnityEngine;
using System;

public interface IGUIScrollBox : IGUIGroup, IGUIItem {

	GUIScrollBoxType ScrollBoxType { get;}
	float Progress { get;set;}
    Vector2 Range { get;}
    Vector2 RangeMargin { get;set;}

}
