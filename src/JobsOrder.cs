/*
 * Writes each job's array position into its index, which is the order JobComparer sorts by.
 */
using UnityEngine;

[System.Serializable]
public class JobsOrder : MonoBehaviour
{
	public int test = 1;
	
	public void UpdateSortOrder( Job[] jobs )
	{
		for ( int i = 0; i < jobs.Length; i++ )
			jobs[i].index = i;
	}
	
}
