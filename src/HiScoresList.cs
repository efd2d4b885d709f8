/*
 * Keeps a five-entry high-score table for the loaded level in PlayerPrefs, one key per rank,
 * highest first. Init loads the table; AddScore inserts a score and saves it.
 */
using System;

using UnityEngine;

/// <summary>
/// Scores table
/// </summary>
public class HiScoresList
{
	public const string HI_SCORE_PREFIX = "HS_";
	private const int count = 5;

	private static int[] scores = new int[count];

	public static void Init()
	{
		LoadLocal();
	}

	#region Load / save

	private static void LoadLocal()
	{
		var level = Application.loadedLevelName;
		for(int i=0; i < count; i++)
		{
			// Keys are the prefix, the level name and the rank, from 1 to 5.
			scores[i] = PlayerPrefs.GetInt(HI_SCORE_PREFIX +
				level + "_" + (i + 1), 0);
		}
	}

	private static void SaveLocal()
	{
		var level = Application.loadedLevelName;
		for(int i=0; i < count; i++)
		{
			PlayerPrefs.SetInt(HI_SCORE_PREFIX + level + "_" + (i+1), scores[i]);
		}
	}

	#endregion

	#region properties

	public static int HiScore { get { return scores[0]; } }

	#endregion

	#region methods

	public static int AddScore(int score)
	{
		// Scores below the lowest entry return -1 and nothing is saved.
		if (score < scores[4])
		{
			return -1;
		}

		// A score already in the table returns its existing index, with no duplicate added.
		int idx = Array.IndexOf(scores, score);
		if (idx == -1)
		{
			// Shifts lower entries down until the slot is found. For example, adding 35 to
			// [50,40,30,20,10] gives [50,40,35,30,20] and returns 2.
			for(int i=4; i >= 0; i--)
			{
				if (i == 0 || scores[i-1] > score)
				{
					scores[i] = score;
					idx = i;
					break;
				}
				else
				{
					scores[i] = scores[i-1];
				}
			}
		}

		SaveLocal();

		return idx;
	}

	// index 0 is the biggest score
	// count - 1 is the lowest one
	public static int GetScore(int index)
	{
		if (index >= 0 && index < scores.Length)
		{
			return scores[index];
		}
		return 0;
	}

	public static int Count { get { return count; } }

	#endregion
}
