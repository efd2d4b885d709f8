/// <summary>
/// Callback delegate that receives a level name as a string.
/// </summary>
public delegate void LoadLevelCallback(string levelName);
