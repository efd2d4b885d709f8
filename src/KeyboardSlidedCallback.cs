/// <summary>
/// Callback delegate that receives a single bool named slided.
/// </summary>
public delegate void KeyboardSlidedCallback(bool slided);
