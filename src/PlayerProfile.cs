/*
 * Holds one player profile's persistent data, stored in PlayerPrefs under a prefix built from the
 * profile index. Load must run before most members are used, because it creates the Jobs object
 * and the current car setup. Save then writes those back together with cash, screws, level,
 * experience and options. The new-items value, the rate-game value, flags and locks are not
 * cached; they are read from and written to PlayerPrefs directly. Setting Experience raises the
 * level once for each threshold passed and reports each step to Achievements.
 */
using System;

using UnityEngine;

public class PlayerProfile
{
	private const string PROFILE_PREFIX = "DP_";
	
	private const string KEY_CURRENT_CAR = "CurrentCar";
	private const string KEY_DIFFICULTY_LEVEL = "DiffLevel";
	private const string KEY_CONTROL_TYPE = "Control";
	private const string KEY_CASH = "Cash";
	private const string KEY_SCREWS = "Screws";
	private const string KEY_LEVEL = "Level";
	private const string KEY_EXPERIENCE = "Exp";
	private const string KEY_USE_SOUND = "UseSound";
	private const string KEY_MUSIC_VOLUME = "MusicVolume";
	private const string KEY_NEW_ITEMS_UNLOCKED = "NewItemsUnlocked";
	private const string KEY_NEXT_RATE_GAME = "RateGame";
	
	private int index;
	private string profilePrefix;
	
	private Jobs jobs;
	
	/// <summary>
	/// The initial values below are what Load falls back to when a key is missing.
	/// </summary>
	private int currentCar = 1;
	private CarSetup carSetup;
	
	private DifficultyLevel difficultyLevel;
	private ControlType controlType;
	
	private int cash;
	private int screws;
	
	private int level = 1;
	private int experience;
	
	private int useSound = 1;
	private float musicVolume = 1.0f;
	
	public PlayerProfile( int index )
	{
		this.index = index;
		// For example, index 2 gives "DP_2_". Every key of this profile starts with this prefix.
		this.profilePrefix = PROFILE_PREFIX + index + "_";
	}
	
	public static PlayerProfile Current { get { return GameManager.Profile; } }
	
	// RESET
	public void Reset( bool resetFlags )
	{
		// Needs Load to have run first, because Jobs and CarSetup are used here. Passing true also
		// clears each job's saved info.
		this.Jobs.Reset( true );
		
		// Resets and saves the setup of every car in the data. The cached setup object is then
		// reset and saved as well, so it matches what is stored.
		foreach ( CarInfo info in GameManager.Data.carsInfo )
		{
			CarSetup carSetup = new CarSetup( profilePrefix, info.carNumber );
			carSetup.Reset( true );
			carSetup.Save();
		}
		
		this.CarSetup.Reset( true );
		this.CarSetup.Save();
		
		// Goes through the property, so changing to car 1 loads a fresh setup for that car.
		this.CurrentCar = 1;
		
		// Cash, screws, level and experience change only in memory here and reach PlayerPrefs on
		// the next Save.
		this.Cash = 0;
		this.Screws = 0;
		
		// Level is set before Experience because the Experience setter levels up from the current
		// level. At level 1 with 0 experience, nothing happens, since level 2 needs 1000.
		this.Level = 1;
		this.Experience = 0;
		
		// Passing true locks every ID, which removes any earlier unlocks.
		this.LockAll( true );
		
		if ( resetFlags )
			ResetFlags();
		
		this.NextRateGame = 0;
	}
	
	public void Load()
	{
		// Jobs loads its own keys in its constructor.
		jobs = new Jobs( profilePrefix );
		
		currentCar = PlayerPrefs.GetInt( profilePrefix + KEY_CURRENT_CAR, currentCar );
		// The setup is built for the car number that was just loaded.
		carSetup = new CarSetup( profilePrefix, currentCar );
		
		LoadOptions();
		
		cash = PlayerPrefs.GetInt( profilePrefix + KEY_CASH, cash );
		screws = PlayerPrefs.GetInt( profilePrefix + KEY_SCREWS, screws );
		level = PlayerPrefs.GetInt( profilePrefix + KEY_LEVEL, level );
		experience = PlayerPrefs.GetInt( profilePrefix + KEY_EXPERIENCE, experience );
	}
	
	public void Save()
	{
		jobs.Save();
		SaveCurrentCar();
		carSetup.Save();
		
		PlayerPrefs.SetInt( profilePrefix + KEY_CASH, cash );
		PlayerPrefs.SetInt( profilePrefix + KEY_SCREWS, screws );
		PlayerPrefs.SetInt( profilePrefix + KEY_LEVEL, level );
		PlayerPrefs.SetInt( profilePrefix + KEY_EXPERIENCE, experience );
		
		SaveOptions();
	}
	
	public void LoadOptions()
	{
		// Difficulty defaults to 1 and control type to 0 when nothing is saved.
		difficultyLevel = (DifficultyLevel)PlayerPrefs.GetInt( profilePrefix + KEY_DIFFICULTY_LEVEL, 1 );
		controlType = (ControlType)PlayerPrefs.GetInt( profilePrefix + KEY_CONTROL_TYPE, 0 );
		
		useSound = PlayerPrefs.GetInt( profilePrefix + KEY_USE_SOUND, useSound );
		musicVolume = PlayerPrefs.GetFloat( profilePrefix + KEY_MUSIC_VOLUME, musicVolume );
	}
	
	public void SaveOptions()
	{
		PlayerPrefs.SetInt( profilePrefix + KEY_DIFFICULTY_LEVEL, (int)difficultyLevel );
		PlayerPrefs.SetInt( profilePrefix + KEY_CONTROL_TYPE, (int)controlType );
		
		PlayerPrefs.SetInt( profilePrefix + KEY_USE_SOUND, useSound );
		PlayerPrefs.SetFloat( profilePrefix + KEY_MUSIC_VOLUME, musicVolume );
	}
	
	/// <summary>
	/// These write one value without writing the rest of the profile.
	/// </summary>
	public void SaveCash()
	{
		PlayerPrefs.SetInt( profilePrefix + KEY_CASH, cash );
	}
	
	public void SaveScrews()
	{
		PlayerPrefs.SetInt( profilePrefix + KEY_SCREWS, screws );
	}
	
	public void SaveCurrentCar()
	{
		PlayerPrefs.SetInt( profilePrefix + KEY_CURRENT_CAR, currentCar );
	}
	
	// Jobs
	public int Index { get { return index; } }
	public Jobs Jobs { get { return jobs; } }
	
	// Car
	public int CurrentCar
	{
		get { return currentCar; }
		set
		{
			// Setting the same car keeps the current setup object. A different car loads a new
			// setup from storage, and the old object is dropped without being saved.
			if ( this.currentCar == value )
				return;
			
			this.currentCar = value;
			this.carSetup = new CarSetup( profilePrefix, currentCar );
		}
	}
	
	public CarSetup CarSetup { get { return carSetup; } }
	
	/// <summary>
	/// Returns a separate instance, not the cached CarSetup.
	/// </summary>
	public CarSetup LoadCarSetup( int carNumber )
	{
		return new CarSetup( profilePrefix, carNumber );
	}
	
	// Options
	public DifficultyLevel Difficulty
	{
		get { return difficultyLevel; }
		set { difficultyLevel = value; }
	}
	
	public ControlType ControlType
	{
		get { return controlType; }
		set { controlType = value; }
	}
	
	// Stats
	public int Cash
	{
		get { return cash; }
		set { cash = value; }
	}
	
	public int Screws
	{
		get { return screws; }
		set { screws = value; }
	}
	
	public int Level
	{
		get { return level; }
		set { level = value; }
	}
	
	public int Experience
	{
		get { return experience; }
		set
		{
			experience = value;
			// The loop lets a large gain pass several levels. For example, level 1 with 2300
			// experience moves to level 2 (2300 ≥ 1000), then to level 3 (2300 ≥ 2200), and stops
			// because 2300 < 3300.
			while ( experience >= GetLevelExperience( level + 1 ) )
			{
				level++;
				Achievements.LevelUp();
			}
		}
	}
	
	public float ExperienceProgress
	{
		get
		{
			int currentLevelExp = GetLevelExperience( level );
			int nextLevelExp = GetLevelExperience( level + 1 );
			// For example, level 2 with 1600 experience gives (1600-1000)/(2200-1000) = 0.5.
			return (float)( experience - currentLevelExp ) / (float)( nextLevelExp - currentLevelExp );
		}
	}
	
	/// <summary>
	/// Returns the total experience needed to reach level l: 0 for level 1, 1000 for level 2, 2200
	/// for level 3 and 3300 for level 4. Moving from level 2 to level 3 therefore takes 1200, and
	/// each later level takes 1100.
	/// </summary>
	public int GetLevelExperience( int l )
	{
		if ( l == 2 )
			return 1000;
		
		return 1100 * ( l - 1 );
	}
	
	public bool CanUseNitro
	{
		// True from level 3 upward.
		get { return level > 2; }
	}
	
	public bool UseSound
	{
		get { return useSound == 1; }
		set { useSound = value ? 1 : 0; }
	}
	
	
	public float MusicVolume
	{
		get { return musicVolume; }
		set { musicVolume = value; }
	}
	
	// NEW ITEMS UNLOCKED
	public bool NewItemsUnlocked
	{
		get
		{
			// Read from storage on every access; the value is not cached.
			return PlayerPrefs.GetInt( profilePrefix + KEY_NEW_ITEMS_UNLOCKED, 0 ) == 1;
		}
		set
		{
			PlayerPrefs.SetInt( profilePrefix + KEY_NEW_ITEMS_UNLOCKED, value ? 1 : 0 );
		}
	}
	
	
	public int NextRateGame
	{
		get
		{
			return PlayerPrefs.GetInt( profilePrefix + KEY_NEXT_RATE_GAME, 0 );
		}
		set
		{
			PlayerPrefs.SetInt( profilePrefix + KEY_NEXT_RATE_GAME, value );
		}
	}
	
	// PROFILE FLAGS
	private string GetKeyName( ProfileFlags flags )
	{
		// The key uses the enum member's name. A value with no name makes Enum.GetName return
		// null, so the key ends at "PF_".
		return profilePrefix + "PF_" + Enum.GetName( typeof( ProfileFlags ), flags );
	}
	
	public bool GetFlag( ProfileFlags flag )
	{
		return PlayerPrefs.GetInt( GetKeyName( flag ), 0 ) == 1;
	}
	
	public void SetFlag( ProfileFlags flag, bool f )
	{
		PlayerPrefs.SetInt( GetKeyName( flag ), f ? 1 : 0 );
	}
	
	public void ResetFlags()
	{
		// Clears the flags with values 0 to 4.
		for ( int i = 0; i < 5; i++ )
			SetFlag( (ProfileFlags)i, false );
	}
	
	// LOCK
	private string GetKeyName( LockID id )
	{
		return profilePrefix + "LOCK_" + Enum.GetName( typeof( LockID ), id );
	}
	
	public bool IsLocked( LockID id )
	{
		if ( id == LockID.None )
			return false;
		
		// A stored 0, or a missing key, means locked, and 1 means unlocked. LockID.None is never
		// locked.
		return PlayerPrefs.GetInt( GetKeyName( id ), 0 ) == 0;
	}
	
	public void Lock( LockID id, bool l )
	{
		// Storage is inverted: locking writes 0 and unlocking writes 1.
		PlayerPrefs.SetInt( GetKeyName( id ), l ? 0 : 1 );
	}
	
	public void LockAll( bool l )
	{
		// Locks or unlocks the LockID values 0 to 17.
		int count = 18;
		
		for ( int i = 0; i < count; i++ )
			Lock( (LockID)i, l );
	}
	
	
	// TUTORIAL
	public void ResetTutorial()
	{
		// Clears only the four tutorial flags and leaves any other flags unchanged.
		SetFlag( ProfileFlags.TutorialNitroShown, false );
		SetFlag( ProfileFlags.TutorialJumpShown, false );
		SetFlag( ProfileFlags.TutorialFlyShown, false );
		SetFlag( ProfileFlags.TutorialJetpackShown, false );
	}
	
}
