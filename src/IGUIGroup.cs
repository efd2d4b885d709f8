/*
 * Container of GUI items that can scroll, notify a scroll observer and attach button callbacks.
 * Items are added with optional offsets and callbacks, read by index as plain items or group
 * entries, and removed singly or cleared. A deinit flag on each removal passes through to the
 * removed items.
 */
using UnityEngine;

public interface IGUIGroup : IGUIItem {

	Vector2 Scroll { get;set;}
	IGUIGroupScrollObserver ScrollObserver { get; set; }
	bool Scrollable { get;}
	bool ContainsButtons { get;}
	bool Bounded { get;}
	int ItemsCount { get;}
	void Add(IGUIItem item, Vector2 offset, GUIButtonCallback buttonCallback);
	void Add(IGUIItem item, Vector2 offset);
	void Add(IGUIItem item);
	void Remove(IGUIItem item, bool deinit);
	void Remove(int index, bool deinit);
	void AddButtonCallback(IGUIItem item, GUIButtonCallback callback);
	IGUIItem GetItem(int index);
	GUIGroupItem GetGroupItem(int index);
	void Update();
	void Clear(bool deinit);
	void ProcessTouch(GUIButton button, MyTouch touch);

}
