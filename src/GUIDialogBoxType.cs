using UnityEngine;

/// <summary>
/// The dialog to show; None means no dialog.
/// </summary>
public enum GUIDialogBoxType {

	None, NoMoreCoins, NoMoreScrews, OpenAppStore, ConnectingToAppStore, ConnectionFailed, OutOfTime, RaceLost, OutOfNitro, CarDestroyed, ResetGame, NitroInfo, ItemsNotCollected, TricksNotPerformed, RateGame, QuitToOS

}
