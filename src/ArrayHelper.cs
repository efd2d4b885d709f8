/*
 * Static helpers that either replace an array passed by ref with a resized copy or reorder its
 * items in place, finding items with Array.IndexOf.
 */
using System;

public abstract class ArrayHelper
{

}

public class ArrayHelper<T> where T : new()
{
    public static void AddNew(ref T[] items)
	{
		T[] oldItems = items;
		items = new T[oldItems.Length+1];
		oldItems.CopyTo(items, 0);
		items[oldItems.Length] =(T)Activator.CreateInstance(typeof(T));
	}

	/// <summary>
	/// Builds an array one element shorter that skips index; for example, [a,b,c] with index 1
	/// gives [a,c]. The array must be non-empty and index must lie within it.
	/// </summary>
	public static void RemoveAt(ref T[] items, int index)
	{
		T[] oldItems = items;
		items = new T[oldItems.Length-1];
		int j = 0;
		for (int i=0; i<oldItems.Length; i++)
		{
			if (i!=index)
				items[j++] = oldItems[i];
		}
	}
	
	
	public static void Remove(ref T[] items, T item)
	{
		int index = Array.IndexOf(items, item);
		if (index == -1)
			return;
		
		RemoveAt(ref items, index);
	}
	
	/// <summary>
	/// Swaps the item with the one before it. The first item, or an item not found (index -1),
	/// leaves the array unchanged.
	/// </summary>
	public static void MoveUp(ref T[] items, T item)
	{
		int i = Array.IndexOf(items, item);
		if (i<1) return;
		T tmp = items[i];
		items[i] = items[i-1];
		items[i-1] = tmp;
	}
	
	public static void MoveDown(ref T[] items, T item)
	{
		int i = Array.IndexOf(items, item);
		if (i==-1 || i==items.Length-1) return;
		T tmp = items[i];
		items[i] = items[i+1];
		items[i+1] = tmp;
	}
}
