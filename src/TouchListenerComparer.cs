using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders touch listeners by Priority, Highest first, because the first listener to accept a touch
/// wins.
/// </summary>
public class TouchListenerComparer : IComparer<ITouchListener>
{
	public int Compare(ITouchListener x, ITouchListener y)
	{
		if (x.Priority < y.Priority)
		{
			return -1;
		}

		if (x.Priority > y.Priority)
		{
			return 1;
		}

		return 0;
	}
}
