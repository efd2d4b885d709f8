using UnityEngine;

/// <summary>
/// The group a sound belongs to.
/// </summary>
public enum AudioGroupID {

	GUI, Player, LevelElement, Pickup, Powerup, Checkpoint, Other

}
