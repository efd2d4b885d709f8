/// <summary>
/// The bool result reports whether the key was handled.
/// </summary>
public delegate bool KeyPressedListenerCallback(MyKey key);
