/*
 * Image item with a sprite, a UV rectangle, a colour, and cloning under a new ID.
 */
using UnityEngine;

public interface IGUIImage : IGUIItem, IGUIBlinkingItem {

    IGUISprite Sprite { get; set;}
    Rect UVRect { get;set;}
    Color Color { get; set;}
    IGUIImage Clone(string id);

}
