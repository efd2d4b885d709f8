using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Component of the loading_screen level. GameManager passes through that level on the way into a
/// gameplay level (one listed in GameData.gameplayLevels) from any other level; a restart of the
/// same level, whose assets are loaded already, goes straight there. The loading screen shows for
/// one frame and then loads nextLevelName.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public static string nextLevelName = string.Empty;
	
	public static bool ShowLoadingScreen(string fromLevel, string toLevel)
	{
		return fromLevel != toLevel && Array.IndexOf(GameManager.Data.gameplayLevels, toLevel) != -1;
	}
	
	IEnumerator Start()
	{
		yield return null;
		Application.LoadLevel(nextLevelName);
	}
}
