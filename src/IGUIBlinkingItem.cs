/*
 * GUI item whose opacity can be read and written through Alpha.
 */
using UnityEngine;

public interface IGUIBlinkingItem : IGUIItem {

	float Alpha { get;set; }

}
