/*
 * Holds one job's saved progress for one profile: a finished flag, the best time and the best
 * score. These are stored in PlayerPrefs under keys built from the profile prefix and the job ID.
 * The constructor resets the fields and then loads, so any key that is missing keeps its default.
 * Updates change only memory until Save is called. DummyJobInfo overrides every member to do
 * nothing and to report an unfinished job, so code without a job still gets an object to use.
 */
using UnityEngine;

public class JobInfo
{
	private const string KEY_FINISHED = "_Finished";
	private const string KEY_BEST_TIME = "_BestTime";
	private const string KEY_BEST_SCORE = "_BestScore";
	
	private string profilePrefix = null;
	private string keyName = null;
	
	private int finished = 0;
	/// <summary>
	/// int.MaxValue means no time has been recorded yet, so any real time is lower.
	/// </summary>
	private int bestTime = int.MaxValue;
	private int bestScore = 0;
	
	private static DummyJobInfo dummy = new DummyJobInfo();
	
	public JobInfo( string profilePrefix, Job job  )
	{
		this.profilePrefix = profilePrefix;
		this.keyName = GetKeyName(job);
		
		Reset();
		Load();
	}
	
	public virtual void Reset()
	{
		finished = 0;
		bestTime = int.MaxValue;
		bestScore = 0;
	}
	
	public virtual void Load()
	{
		finished = PlayerPrefs.GetInt( keyName + KEY_FINISHED, finished );
		bestTime = PlayerPrefs.GetInt( keyName + KEY_BEST_TIME, bestTime );
		bestScore = PlayerPrefs.GetInt( keyName + KEY_BEST_SCORE, bestScore );
	}
	
	public virtual void Save()
	{
		PlayerPrefs.SetInt( keyName + KEY_FINISHED, finished );
		PlayerPrefs.SetInt( keyName + KEY_BEST_TIME, bestTime );
		PlayerPrefs.SetInt( keyName + KEY_BEST_SCORE, bestScore );
	}
	
	private string GetKeyName( Job job )
	{
		return profilePrefix + job.ID;
	}
	
	public virtual bool IsFinished
	{
		get { return finished == 1; }
		// Stored as 1 or 0 because PlayerPrefs has no boolean type.
		set { finished = value ? 1 : 0; }
	}
	
	/// <summary>
	/// Keeps the lower of the stored time and the new time.
	/// </summary>
	public virtual void UpdateBestTime( int time )
	{
		if ( time < bestTime )
			bestTime = time;
	}
	
	public virtual int BestTime
	{
		get { return bestTime; }
	}
	
	/// <summary>
	/// Keeps the higher of the stored score and the new score.
	/// </summary>
	public virtual void UpdateBestScore( int score )
	{
		if ( score > bestScore )
			bestScore = score;
	}
	
	public virtual int BestScore
	{
		get { return bestScore; }
	}
	
	public static JobInfo Dummy { get { return dummy; } }
	
}

public class DummyJobInfo : JobInfo
{
	/// <summary>
	/// C# dispatches virtual calls from the base constructor to the overrides, so the empty Reset
	/// and Load run and no PlayerPrefs keys are read.
	/// </summary>
	public DummyJobInfo() : base( string.Empty, Job.Dummy ) {}
	
	public override void Reset() {}
	
	public override void Load() {}
	
	public override void Save() {}
	
	public override bool IsFinished
	{
		get { return false; }
		set {}
	}
	
	public override void UpdateBestTime( int time ) {}
	
	public override int BestTime
	{
		get { return int.MaxValue; }
	}
	
	public override void UpdateBestScore( int score ) {}
	
	public override int BestScore
	{
		get { return 0; }
	}
	
}
