using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Orders key listeners by Priority, Highest first, because the first listener to handle a key
/// wins.
/// </summary>
public class KeyListenerComparer : IComparer<IKeyListener>
{
	public int Compare(IKeyListener x, IKeyListener y)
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
