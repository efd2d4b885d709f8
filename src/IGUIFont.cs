/*
 * Font contract that measures text size, wraps text to a maximum width, looks up characters and
 * kerning between character pairs, and gives a line height after InitProfile.
 */
using UnityEngine;

public interface IGUIFont {

	string ID { get;}
	void InitProfile(GUIProfileManager profileManager);
	int GetTextWidth(string text);
	int GetTextHeight(string text);
    Vector2 GetTextSize(string text);
	string WrapText(string text, int maxWidth);
	int LineHeight { get;}
	CharDescriptor GetChar(char c);
	int GetKerning(char first, char second);

}
