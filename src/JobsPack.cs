/*
 * Describes a range, first to last, of positions in GameManager.Data.SortedJobs, together with its
 * lock ID, prices and minimum stars. Jobs copies that range after clipping it to the array bounds.
 * GetJobIndex finds a job's position within the pack by comparing IDs.
 */
using UnityEngine;

[System.Serializable]
public class JobsPack
{
	public int first;
	public int last = 10;
	
	public LockID lockID;
	public int cashPrice = 100;
	public int autopilotPrice = 500;
	public int minStarsCount = 0;
	
	public JobsPack( int first, int last )
	{
		this.first = first;
		this.last = last;
	}
	
	private static JobsPack dummy = new JobsPack( -1, 0 );
	
	public Job[] Jobs
	{
		get
		{
			Job[] jobs = GameManager.Data.SortedJobs;
			
			// Clipping keeps the copy inside the array. For example, a range of -1 to 0 yields
			// only position 0.
			int first = Mathf.Max( 0, this.first );
			int last = Mathf.Min( jobs.Length - 1, this.last );
			
			Job[] arr = new Job[ last - first + 1 ];
			for ( int i = first; i <= last; i++ )
				arr[ i - first ] = jobs[i];
				
			return arr;
		}
	}
	
	public Job LastJob
	{
		get
		{
			// Clamps last into the valid index range.
			int index = Mathf.Clamp( last, 0, GameManager.Data.jobs.Length - 1 );
			return GameManager.Data.SortedJobs[index];
		}
	}
	
	/// <summary>
	/// Uses the unclipped bounds, so the result can differ from Jobs.Length when the range extends
	/// past the data.
	/// </summary>
	public int JobsCount { get { return last - first + 1; } }
	
	public int GetJobIndex( Job job )
	{
		Job[] jobs = Jobs;
		
		for ( int i = 0; i < jobs.Length; i++ )
		{
			// Matching is by ID, so two jobs that share a level and type match the first one
			// found.
			if ( jobs[i].ID == job.ID )
				return i;
		}
		
		return -1;
	}
	
	public static JobsPack Dummy { get { return dummy; } }
	
}
