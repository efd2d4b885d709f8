using UnityEngine;

/// <summary>
/// Device and resolution profile; iPhone is the default.
/// </summary>
public enum GUIProfileID {

	iPhone, iPhone4G, iPhone5G, iPad, iPad3, iPadMini, Android15, Android2, Android3, Android4

}
