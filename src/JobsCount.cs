/*
 * A serializable pair of an unlocked job index and a number of jobs.
 */
using UnityEngine;

[System.Serializable]
public class JobsCount
{
	public int unlockedJobIndex;
	public int jobsCount;
	
	public JobsCount( int minJobIndex, int jobsCount )
	{
		this.unlockedJobIndex = minJobIndex;
		this.jobsCount = jobsCount;
	}
}
