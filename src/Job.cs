/*
 * Describes one serializable task on a level: its type, time limits, targets and reward points. ID
 * joins the level name and type and is used as the key for saved progress, so two jobs of the same
 * type on the same level share one ID. AreConditionsFulfilled compares gameplay stats with the
 * targets, and GetStarsCount turns a finishing time into a star rating.
 */
using System;
using UnityEngine;

[Serializable]
public class Job
{
	public string levelName = string.Empty;
	public JobType type;
	
	public int time = 30;
	public int time2Stars = 0;
	
	public string translate = string.Empty;
	
	public int value;
	public int value2;
	
	public int jobPoints;
	
	public TrickType trickType;
	public TrickType trickType2;
	
	public CollectableType collectableType;
	
	public TournamentType tournamentType;
	
	public string cameraPathID = string.Empty;
	public float ghostRaceOffset = 0.0f;
	
	// INTERNAL 
	[HideInInspector]
	public int index = int.MaxValue;
	public bool randomJob = true;
	
	/// <summary>
	/// A shared empty instance that DummyJobInfo passes to its base constructor.
	/// </summary>
	private static Job dummy = new Job();
	
	public Job() {}
	
	/// <summary>
	/// MemberwiseClone makes a shallow copy. Every field here is a value type or a string, so the
	/// copy does not share mutable state with the original.
	/// </summary>
	public Job Clone()
	{
		Job job = MemberwiseClone() as Job;
		return job;
	}
	
	public string ID
	{
		get { return levelName + "_" + type; }
	}
	
	public string Description
	{
		get
		{
			switch ( type )
			{
				case JobType.TimeTrial: return levelName + " " + type + " " + time;
				case JobType.Race: return levelName + " " + type;
				case JobType.Collect: return levelName + " " + type + " " + value + " " + collectableType + " time: " + time;
				case JobType.Trick: return levelName + " " + type + " " + value + " " + trickType + " time: " + time;
				case JobType.Trick2: return levelName + " " + type + " " + value + " " + trickType + " " + value2 + " " + trickType2 + " time: " + time;
				case JobType.NoDeath: return levelName + " " + type + " time: " + time;
			}
			
			return levelName + " " + type + " " + time;
		}
	}
	
	public bool AreConditionsFulfilled( GameStats stats )
	{
		// These types have no extra targets, so reaching the end of the level is enough.
		if ( type == JobType.TimeTrial || type == JobType.Race || type == JobType.NoDeath )
			return true;
		
		if ( type == JobType.Collect )
			return value <= stats.Collectables;
		
		// Both trick targets are checked. With value2 at 0, the second check passes for any count
		// that is not negative.
		if ( type == JobType.Trick || type == JobType.Trick2 )
		{
			int tricks = stats.GetTricksCount( trickType );
			if ( tricks < value )
				return false;
			
			tricks = stats.GetTricksCount( trickType2 );
			if ( tricks < value2 )
				return false;
			
			return true;
		}
		
		return false;
	}
	
	public int Time2Stars
	{
		get { return time2Stars; }
	}
	
	public int Time3Stars
	{
		get { return time; }
	}
	
	/// <summary>
	/// Lower times are better. With time 30 and time2Stars 45, a time of 28 gives 3 stars, 40 gives
	/// 2 and 50 gives 1. With the default time2Stars of 0, 2 stars is never returned.
	/// </summary>
	public int GetStarsCount( int time )
	{
		if ( time <= Time3Stars )
			return 3;
		else if ( time <= Time2Stars )
			return 2;
		else
			return 1;
	}
	
	public static Job Dummy { get { return dummy; } }
	
}
