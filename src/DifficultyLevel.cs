using UnityEngine;

/// <summary>
/// Stored as an int; Normal (1) is the default.
/// </summary>
public enum DifficultyLevel {

	Easy, Normal, Hard

}
