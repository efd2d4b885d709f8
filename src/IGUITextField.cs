/*
 * Text item with a font ID and font, alignment, optional wrapping, colour, blinking alpha, and
 * cloning under a new ID.
 */
using UnityEngine;

public interface IGUITextField : IGUIItem, IGUIBlinkingItem {

	string Text { get;set;}
	string FontID { get;set;}
	IGUIFont Font { get;}
	GUITextAlignment Alignment { get; set;}
	bool WrapText { get;set;}
	Color Color { get;set;}
    IGUITextField Clone(string id);

}
