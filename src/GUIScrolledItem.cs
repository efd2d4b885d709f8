/*
 * Groups the subitems of one row of a scroll list by ID and adds them to a scroll box at positions
 * relative to the row's initial rect. Subitems must be added before AddToScrollBox hands them
 * over. A later subitem with the same ID replaces the earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

//scrolled item: tab item, character list item, shop package, ...
public class GUIScrolledItem
{
	protected GUIRect initRect;
	protected GUIScript parent;
	protected IGUIScrollBox scrollBox;
	protected int index;//index in list
	
	protected Dictionary<string, IGUIItem> items = new Dictionary<string, IGUIItem>();
	
	public GUIScrolledItem(GUIRect initRect)
	{
		this.initRect = initRect;
	}
	
	public virtual void Init(GUIScript parent, int index)
	{
		this.parent = parent;

		//save index
		this.index = index;
	}
	
	public void AddToScrollBox(IGUIScrollBox scrollBox)
	{
		this.scrollBox = scrollBox;
		
		foreach(KeyValuePair<string, IGUIItem> pair in items)
			AddToScrollBox(pair.Value);
	}
	
	private void AddToScrollBox(IGUIItem item)
	{
		Vector2 localPosition;
		
		// For example, a subitem at (120, 40) in a row whose rect starts at (100, 30) is added at
		// local position (20, 10).
		localPosition.x = item.ScreenRect.x - initRect.x;
		localPosition.y = item.ScreenRect.y - initRect.y;
		
		scrollBox.Add(item, localPosition);
	}
	
	public void AddSubitem(IGUIItem item)
	{
		if(item != null)
			items[item.ID] = item;
	}
	
	public IGUIItem this[string id]
	{
		get
		{
			IGUIItem item = null;
			items.TryGetValue(id, out item);
			
			return item;
		}
	}
}
