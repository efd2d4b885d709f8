/*
 * Holds an easy, a normal and a hard value for each Vector3, Vector2, float and int setting, and
 * picks the one matching the difficulty in GameManager.Profile. Init copies that pick into value,
 * which is a snapshot: it does not follow later difficulty changes until Init runs again, and
 * before any Init it holds the type's default.
 */
using UnityEngine;

[System.Serializable]
public class DSVector3
{
	public Vector3 easy;
	public Vector3 normal;
	public Vector3 hard;
	/// <summary>
	/// Because Init fills value rather than the designer, it is hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public Vector3 value;

	/// <summary>
	/// Uses one value for all three levels, for settings that do not vary with difficulty.
	/// </summary>
	public DSVector3(Vector3 value)
	{
		easy = normal = hard = value;
	}

	public DSVector3(Vector3 easy, Vector3 normal, Vector3 hard)
	{
		this.easy = easy;
		this.normal = normal;
		this.hard = hard;
	}

	public void Init()
	{
		value = DifficultySetup.Get(this);
	}
}


[System.Serializable]
public class DSVector2
{
	public Vector2 easy;
	public Vector2 normal;
	public Vector2 hard;
	[HideInInspector]
	public Vector2 value;
	
	public DSVector2(Vector2 value)
	{
		easy = normal = hard = value;
	}
	
	public DSVector2(Vector2 easy, Vector2 normal, Vector2 hard)
	{
		this.easy = easy;
		this.normal = normal;
		this.hard = hard;
	}
	
	public void Init()
	{
		value = DifficultySetup.Get(this);
	}
}

[System.Serializable]
public class DSFloat
{
	public float easy;
	public float normal;
	public float hard;
	[HideInInspector]
	public float value;
	
	public DSFloat(float value)
	{
		easy = normal = hard = value;
	}
	
	public DSFloat(float easy, float normal, float hard)
	{
		this.easy = easy;
		this.normal = normal;
		this.hard = hard;
	}
	
	public void Init()
	{
		value = DifficultySetup.Get(this);
	}
}

[System.Serializable]
public class DSInt
{
	public int easy;
	public int normal;
	public int hard;
	[HideInInspector]
	public int value;
	
	public DSInt(int value)
	{
		easy = normal = hard = value;
	}
	
	public DSInt(int easy, int normal, int hard)
	{
		this.easy = easy;
		this.normal = normal;
		this.hard = hard;
	}
	
	public void Init()
	{
		value = DifficultySetup.Get(this);
	}
}

public class DifficultySetup
{
	/// <summary>
	/// Read afresh on each Get, so a Get reflects the profile at the moment it is called.
	/// </summary>
	private static DifficultyLevel GameplayDifficulty
	{
		get
		{
			return GameManager.Profile.Difficulty;
		}
	}

	/// <summary>
	/// Easy and Hard return their own fields, and every other level, including Normal, falls back
	/// to normal.
	/// </summary>
	public static Vector3 Get(DSVector3 ds)
	{
		DifficultyLevel level = GameplayDifficulty;
		if (level == DifficultyLevel.Easy)
		{
			return ds.easy;
		}
		else if (level == DifficultyLevel.Hard)
		{
			return ds.hard;
		}
		return ds.normal;
	}

	public static Vector2 Get(DSVector2 ds)
	{
		DifficultyLevel level = GameplayDifficulty;
		if (level == DifficultyLevel.Easy)
		{
			return ds.easy;
		}
		else if (level == DifficultyLevel.Hard)
		{
			return ds.hard;
		}
		return ds.normal;
	}

	public static float Get(DSFloat ds)
	{
		DifficultyLevel level = GameplayDifficulty;
		if (level == DifficultyLevel.Easy)
		{
			return ds.easy;
		}
		else if (level == DifficultyLevel.Hard)
		{
			return ds.hard;
		}
		return ds.normal;
	}
	
	public static int Get(DSInt ds)
	{
		DifficultyLevel level = GameplayDifficulty;
		if (level == DifficultyLevel.Easy)
		{
			return ds.easy;
		}
		else if (level == DifficultyLevel.Hard)
		{
			return ds.hard;
		}
		return ds.normal;
	}
}
