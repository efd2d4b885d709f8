/*
 * Sprite contract for an image in a named atlas. It holds screen and UV rectangles, colour, alpha
 * and a draw layer, plus optional bounds that expose bounded UV and screen rectangles. SetUVRect
 * takes the UVs as four floats, and Clone copies the sprite under a new ID.
 */
using UnityEngine;

public interface IGUISprite {

    string ID { get;}
    bool Enabled { get; set;}
	Rect ScreenRect { get; set;}
    string AtlasName { get;}
    Rect UVRect { get; set;}
	Color Color { get;set;}
    float Alpha { get;set;}
	int DrawLayer { get;set;}
    Rect Bounds{ get;set;}
    bool IsBounded { get; }
    Rect BoundedUVRect { get;  }
    Rect BoundedScreenRect { get; }
    IGUISprite Clone(string id);
    void DeInit();
    void SetUVRect(float u, float v, float uWidth, float vHeight);

}
