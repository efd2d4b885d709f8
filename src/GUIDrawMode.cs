using UnityEngine;

/// <summary>
/// SpriteManager draws through sprite meshes, UGUI through OnGUI.
/// </summary>
public enum GUIDrawMode {

	SpriteManager, UGUI

}
