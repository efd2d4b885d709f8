/*
 * Tracks a profile's job progress in PlayerPrefs under the profile prefix: the current job index,
 * the last unlocked marker, three active job slots, points and the tournament number. Results for
 * each job are kept in separate JobInfo entries, which are created on demand and saved at once.
 * GameplayFinished handles a finished run. It checks that the job belongs to the loaded level and
 * that its conditions are met, then adds the job's points, records the time and score, and saves.
 */
using System.Collections.Generic;

using UnityEngine;

public class Jobs
{
	private const string KEY_CURRENT_JOB = "CurrentJob";
	private const string KEY_LAST_UNLOCKED_JOB = "LastUnlockedJob";
	private const string KEY_JOB_LIST = "Job_";
	private const string KEY_JOB_FINISHED = "JobFinished_";
	private const string KEY_JOB_POINTS = "JobPoints";
	private const string KEY_TOURNAMENT = "Tournament";
	
	private string profilePrefix;
	
	private int current = 0;
	private int lastUnlocked = 0;
	
	/// <summary>
	/// Each entry is a position in GameManager.Data.SortedJobs, and -1 marks an empty slot. The
	/// entries are saved as Job_1 to Job_3.
	/// </summary>
	private int[] jobsList = { 0, -1, -1 };
	
	private int points = 0;
	
	private int tournament = 0;
	
	public Jobs( string profilePrefix )
	{
		this.profilePrefix = profilePrefix;
		
		// The defaults are set first, so Load falls back to them for any key that is missing.
		Reset( false );
		Load();
	}
	
	public void Load()
	{
		current = PlayerPrefs.GetInt( profilePrefix + KEY_CURRENT_JOB, current );
		lastUnlocked = PlayerPrefs.GetInt( profilePrefix + KEY_LAST_UNLOCKED_JOB, lastUnlocked );
		
		for ( int i = 0; i < jobsList.Length; i++ )
			jobsList[i] = PlayerPrefs.GetInt( profilePrefix + KEY_JOB_LIST + ( i + 1 ), jobsList[i] );
		
		points = PlayerPrefs.GetInt( profilePrefix + KEY_JOB_POINTS, points );
		tournament = PlayerPrefs.GetInt( profilePrefix + KEY_TOURNAMENT, tournament );
	}
	
	public void Save()
	{
		PlayerPrefs.SetInt( profilePrefix + KEY_CURRENT_JOB, current );
		PlayerPrefs.SetInt( profilePrefix + KEY_LAST_UNLOCKED_JOB, lastUnlocked );
		
		for ( int i = 0; i < jobsList.Length; i++ )
			PlayerPrefs.SetInt( profilePrefix + KEY_JOB_LIST + ( i + 1 ), jobsList[i] );
			
		PlayerPrefs.SetInt( profilePrefix + KEY_JOB_POINTS, points );
		PlayerPrefs.SetInt( profilePrefix + KEY_TOURNAMENT, tournament );
	}
	
	public void Reset( bool resetJobsInfo )
	{
		current = 0;
		lastUnlocked = 0;
		// A new array is created, so an array returned earlier by ActiveJobsIndicies keeps its old
		// values.
		jobsList = new int[] { 0, -1, -1 };
		points = 0;
		tournament = 0;
		
		if ( resetJobsInfo )
			ResetJobsInfo();
	}
	
	public JobInfo GetJobInfo( Job job )
	{
		// A null job gets the shared dummy, which reports an unfinished job and ignores updates.
		if ( job == null )
			return JobInfo.Dummy;
		
		return new JobInfo( profilePrefix, job );
	}
	
	/// <summary>
	/// Loads the stored entry, keeps the better time and score, and saves it. The finish argument
	/// overwrites the flag, so passing false clears an earlier finish.
	/// </summary>
	public void FinishJob( Job job, bool finish, int time, int score )
	{
		JobInfo info = new JobInfo( profilePrefix, job );
		info.UpdateBestTime( time );
		info.UpdateBestScore( score );
		info.IsFinished = finish;
		info.Save();
	}
	
	public void ResetJobsInfo()
	{
		Job[] jobs = GameManager.Data.jobs;
		foreach ( Job job in jobs )
		{
			JobInfo info = new JobInfo( profilePrefix, job );
			info.Reset();
			info.Save();
		}
	}
	
	public void FinishAllJobs( bool finish, bool setBestTime )
	{
		Job[] jobs = GameManager.Data.jobs;
		foreach ( Job job in jobs )
		{
			JobInfo info = new JobInfo( profilePrefix, job );
			info.IsFinished = finish;
			// The value 10 becomes the best time only if it is lower than the stored one.
			if ( setBestTime )
				info.UpdateBestTime( 10 );
			info.Save();
		}
	}
	
	public int CurrentJobIndex
	{
		get { return current; }
		set { current = value; }
	}
	
	public Job CurrentJob
	{
		// Returns a copy, so changes made to it do not affect the job data.
		get { return GameManager.Data.GetJob( current ).Clone(); }
	}
	
	public int[] ActiveJobsIndicies
	{
		// Returns the live array. Changes written into it are stored on the next Save.
		get { return jobsList; }
	}
	
	public List<Job> ActiveJobs
	{
		get
		{
			List<Job> jobs = new List<Job>();
			
			Job[] sorted = GameManager.Data.SortedJobs;
			foreach ( int index in jobsList )
			{
				// Indices out of range, including -1, add null, so the list always has one entry
				// per slot.
				if ( index < 0 || index >= sorted.Length )
					jobs.Add( null );
				else
					jobs.Add( sorted[index] );
			}
			
			return jobs;
		}
	}
	
	public int Points
	{
		get { return points; }
		set { points = value; }
	}
	
	/// <summary>
	/// Gives the fraction of the way from the current tournament threshold to the next. For
	/// example, tournament 1 with 3 points gives (3-2)/(4-2) = 0.5.
	/// </summary>
	public float PointsProgress
	{
		get
		{
			int currentT = GetTournamentPoints( tournament );
			int nextT = GetTournamentPoints( tournament + 1 );
			return (float)( points - currentT ) / (float)( nextT - currentT );
		}
	}
	
	public int GetTournamentPoints( int t )
	{
		// Tournament 0 needs 0 points. Any other value t needs 2^t points, so 2, 4, 8 and so on.
		if ( t == 0 )
			return 0;
		
		return (int)Mathf.Pow( 2.0f, (float)t );
	}
	
	public int Tournament
	{
		get { return tournament; }
		set { tournament = value; }
	}
	
	/// <summary>
	/// Lists the slots that may get a new job. These are empty slots whose position is below the
	/// count GetJobsCount returns for lastUnlocked, and filled slots whose job is missing or
	/// already finished. For example, a count of 2 with slots {5, -1, -1} and job 5 unfinished
	/// gives [1].
	/// </summary>
	public List<int> JobsToChange
	{
		get
		{
			int unlockedCount = GameManager.Data.GetJobsCount( lastUnlocked );
			List<int> list = new List<int>();
			
			for ( int i = 0; i < jobsList.Length; i++ )
			{
				if ( jobsList[i] == -1 )
				{
					if ( i < unlockedCount )
						list.Add( i );
				}
				else
				{
					Job job = GameManager.Data.GetJob( jobsList[i] );
					if ( job == null )
						list.Add( i );
					else if ( GetJobInfo( job ).IsFinished )
						list.Add( i );
				}
			}
			
			return list;
		}
	}
	
	public void GameplayFinished( Job currentJob, GameStats stats )
	{
		if ( currentJob == null )
			return;
		
		// A job counts only when it is played on its own level.
		if ( currentJob.levelName != Application.loadedLevelName )
			return;
			
		if ( !currentJob.AreConditionsFulfilled( stats ) )
			return;
		
		// finish job
		points += currentJob.jobPoints;
		// FinishJob saves the entry for this job, and Save stores the updated points and the other
		// fields.
		FinishJob( currentJob, true, stats.CurrentGameplayTime, stats.Score );
		
		Save();
	}
	
}
