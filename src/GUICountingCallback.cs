using UnityEngine;

/// <summary>
/// Called at each step of a count: 3, 2, 1, 0 for go, -1 when it clears.
/// </summary>
public delegate void GUICountingCallback(int counting);
