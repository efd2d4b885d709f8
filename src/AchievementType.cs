using UnityEngine;

/// <summary>
/// Packs 1 to 4, then cars 1 to 8, in order: packs are counted from LevelPack1 and cars from LevelPack4.
/// </summary>
public enum AchievementType {

	LevelPack1, LevelPack2, LevelPack3, LevelPack4, Car1, Car2, Car3, Car4, Car5, Car6, Car7, Car8, MaxLevel, MoneySpent

}
