/*
 * Item drawn through DrawOnGUI, with an ID and a settable draw layer.
 */
using UnityEngine;

public interface IOnGUIItem {

    string ID { get;}

    int DrawLayer { get;set;}

    void DrawOnGUI();

}
