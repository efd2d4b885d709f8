/*
 * Orders jobs by ascending index, the position that JobsOrder assigns. Equal indices compare as
 * equal.
 */
using System.Collections;
using System.Collections.Generic;

public class JobComparer : IComparer<Job>
{
	public JobComparer() {}
	
	public int Compare( Job x, Job y )
	{
		if ( x.index < y.index )
			return -1;
		else if ( x.index > y.index )
			return 1;
		else
			return 0;
	}
	
}
