/// <summary>
/// Callback delegate that receives a selected pack index as an int.
/// </summary>
public delegate void SelectPackCallback(int index);
