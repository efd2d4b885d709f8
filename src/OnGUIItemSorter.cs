/*
 * Orders OnGUI items by ascending DrawLayer and returns 0 for equal layers, so a stable sort keeps
 * their order.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnGUIItemSorter : IComparer<IOnGUIItem>
{
	public OnGUIItemSorter()
	{
	}

	public int Compare (IOnGUIItem x, IOnGUIItem y)
	{
		if (x.DrawLayer > y.DrawLayer)
		{
			return 1;
		}
		
		if (x.DrawLayer < y.DrawLayer)
		{
			return -1;
		}
		
		return 0;
	}
}
