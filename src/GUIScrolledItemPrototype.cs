/*
 * Builds the rows of a scroll list by cloning a set of template items found in a preset. The
 * constructor gathers the templates, hides them from gameplay and computes their bounding rect,
 * then asks the subclass for the first row's position and the spacing between rows. CreateItem
 * places row n along the scroll axis at the start position plus n times the bounding size plus
 * spacing. It clones each image and text field template, suffixing its ID with n and keeping its
 * offset inside the row, and collects the clones in a new GUIScrolledItem.
 */
using UnityEngine;
using System.Collections.Generic;

//prototype for GUIScrolledItem, creates items with unique ID
public abstract class GUIScrolledItemPrototype
{
	protected GUIScrollBoxType scrollBoxType;
	protected GUIRect initRect;
	//bounding rect for all items in prototype (init desc rect)
	protected Rect boundingRect;

	protected Dictionary<string, IGUIItem> items = new Dictionary<string, IGUIItem>();

	protected Vector2 initPosition;
	protected Vector2 offset;

	public GUIScrolledItemPrototype(GUIScrollBoxType scrollBoxType, GUIPreset preset, string initRectID, string[] itemsIDs)
	{
		this.scrollBoxType = scrollBoxType;

		//get init rect
		initRect = preset.GetRect(initRectID);
		
		//get all items
		foreach(string itemID in itemsIDs)
		{
			// IDs that the preset does not resolve are skipped, and duplicate IDs collapse into a
			// single entry.
			IGUIItem foundItem = preset.GetItem(itemID);
			
			if(foundItem != null)
				items[itemID] = foundItem;
		}
		
		//disable items in gameplay, if they are enabled
		foreach(KeyValuePair<string, IGUIItem> pair in items)
			pair.Value.GameplayEnabled = false;
		
		//calculate bounding rect for all items
		boundingRect.xMax = boundingRect.yMax = int.MinValue;
		// Starting from inverted extremes lets the first item set all four edges; with no items,
		// the rect stays inverted.
		boundingRect.xMin = boundingRect.yMin = int.MaxValue;
		
		IGUIItem item;
		
		foreach(KeyValuePair<string, IGUIItem> pair in items)
		{
			item = pair.Value;
			
			if(item.ScreenRect.xMin < boundingRect.xMin)
				boundingRect.xMin = item.ScreenRect.xMin;
			if(item.ScreenRect.xMax > boundingRect.xMax)
				boundingRect.xMax = item.ScreenRect.xMax;
			if(item.ScreenRect.yMin < boundingRect.yMin)
				boundingRect.yMin = item.ScreenRect.yMin;
			if(item.ScreenRect.yMax > boundingRect.yMax)
				boundingRect.yMax = item.ScreenRect.yMax;
		}

		UpdateInitPositionAndOffset();
	}
	
	/// <summary>
	/// Subclasses must fill initPosition and offset here. It is called from the base constructor,
	/// so it runs before any subclass constructor body.
	/// </summary>
	protected abstract void UpdateInitPositionAndOffset();
	
	#region IGUIItem cloning (copy?)
	private Rect GetOffsetRect(Rect baseRect, IGUIItem prototypeItem)
	{
		float dx = prototypeItem.ScreenRect.x - boundingRect.x;
		float dy = prototypeItem.ScreenRect.y - boundingRect.y;
		
		return new Rect(baseRect.x + dx, baseRect.y + dy, prototypeItem.ScreenRect.width, prototypeItem.ScreenRect.height);
	}
	
	private IGUIImage Clone(IGUIImage prototypeImage, int index, Rect baseRect)
	{
		IGUIImage image = (IGUIImage)prototypeImage.Clone(prototypeImage.ID + index);
		
		image.ScreenRect = GetOffsetRect(baseRect, prototypeImage);
		
		return image;
	}
	
	private IGUITextField Clone(IGUITextField prototypeTextField, int index, Rect baseRect)
	{
		IGUITextField textField = (IGUITextField)prototypeTextField.Clone(prototypeTextField.ID + index);
		
		textField.ScreenRect = GetOffsetRect(baseRect, prototypeTextField);
		
		return textField;
	}
	#endregion

	
	/// <summary>
	/// Virtual so that subclasses can return their own GUIScrolledItem type for each row.
	/// </summary>
	protected virtual GUIScrolledItem CreateNewItem()
	{
		return new GUIScrolledItem(initRect);
	}

	public GUIScrolledItem CreateItem(int index)
	{
		Rect rect = boundingRect;
		
		if(scrollBoxType == GUIScrollBoxType.Horizontal)
			rect.x = (int)(initPosition.x + (boundingRect.width + offset.x) * index);
		else if(scrollBoxType == GUIScrollBoxType.Vertical)
			rect.y = (int)(initPosition.y + (boundingRect.height + offset.y) * index);
		else
			Debug.Log("GUIScrolledItemPrototype.CreateItem: unknown scroll box type: " + scrollBoxType);
		
		GUIScrolledItem item = CreateNewItem();
		
		foreach(KeyValuePair<string, IGUIItem> pair in items)
		{
			IGUIItem subitem = pair.Value;
			
			// Only images and text fields are cloned; templates of any other item type are left
			// out of the row.
			if(subitem is IGUIImage)
				item.AddSubitem(Clone((IGUIImage)subitem, index, rect));
			else if(subitem is IGUITextField)
				item.AddSubitem(Clone((IGUITextField)subitem, index, rect));
		}
		
		return item;
	}
	
	public Vector2 InitPosition
	{
		get { return initPosition; }
	}
	
	public Vector2 Offset
	{
		get { return offset; }
	}
}
