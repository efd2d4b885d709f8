/*
 * Lays out child GUI items relative to the group's rect and a scroll offset, and routes touches to
 * them as taps or scroll drags. GUIGroupItem remembers each child's initial rect, draw layer and
 * offset, and repositions the child on request. It can also hold a button that only hit-tests.
 * GUIGroup keeps the ordered list of these wrappers and pushes moving, scrolling, re-layering and
 * enabling down to every child. Adding a child profile-initializes it first, so the wrapper
 * captures already scaled values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps one child: its size and base layer are fixed at construction, and only its position
/// follows the parent and the scroll.
/// </summary>
public class GUIGroupItem
{
    IGUIGroup parent = null;
    IGUIItem item = null;
    Rect initScreenRect;
    Rect initUVRect;
    int initDrawLayer;
    Vector2 offset;
    GUIButton button = null;

    public GUIGroupItem(IGUIGroup parent, IGUIItem item, Vector2 offset, GUIButtonCallback buttonCallback)
    {
        this.parent = parent;
        this.item = item;
        initScreenRect = item.ScreenRect;
        initDrawLayer = item.DrawLayer;
        this.offset = offset;
        ButtonCallback = buttonCallback;
    }

    public GUIGroupItem(IGUIGroup parent, IGUIItem item, Vector2 offset):
        this(parent, item, offset, null)
    {
    }

    public void DeInit()
    {
        // Restores the child's original rect before the child's own DeInit, undoing any scroll or
        // parent offset.
        item.ScreenRect = initScreenRect;
        item.DeInit();
    }

    public void UpdateDrawLayer(int drawLayerDelta)
    {
        // Layers add up: a child created at layer 300 in a group at layer 100 draws at 400.
        item.DrawLayer = initDrawLayer + drawLayerDelta;
    }

    public void UpdateRects(Vector2 scroll)
    {
        Rect parentScreenRect = parent.ScreenRect;
        Rect screenRect = initScreenRect;

        // Child position = parent origin - scroll + offset, truncated to whole pixels; parent x
        // 100, scroll 30 and offset 50 give 120. Width and height come from the initial rect.
        screenRect.x = (int)(parentScreenRect.x - scroll.x + offset.x);
        screenRect.y = (int)(parentScreenRect.y - scroll.y + offset.y);
        item.ScreenRect = screenRect;

        if(parent.Bounded)
        {
            // A bounded group hands its own rect to each child as bounds.
            item.Bounds = parentScreenRect;
        }
    }

    //
    // Properties
    //

    public IGUIItem Item
    {
        get
        {
            return item;
        }
    }

    public Rect InitScreenRect
    {
        get
        {
            return initScreenRect;
        }
    }

    public bool IsButton
    {
        get
        {
            return ButtonCallback != null;
        }
    }

    public GUIButtonCallback ButtonCallback
    {
        get
        {
            return button != null ? button.PushedCallback : null;
        }
        set
        {
            // A button is created only for a non-null callback, with no border. Setting null later
            // clears the callback, which makes IsButton false.
            if(button == null)
            {
                if(value == null)
                {
                    return;
                }
                button = new GUIButton(item);
            }
            button.PushedCallback = value;
        }
    }

    public bool Push(MyTouch touch)
    {
        // Uses the stateless hit test rather than the button's touch tracking, then calls the
        // callback directly. Callers reach this only when IsButton holds, since the button may be
        // null.
        if(button.Pushed(touch))
        {
            if(button.PushedCallback != null)
            {
                button.PushedCallback(button, touch);
            }
            return true;
        }
        return false;
    }
}

public class GUIGroup : GUIItem, IGUIGroup
{
    protected const int DEFAULT_DRAW_LAYER = 0;
    /// <summary>
    /// Total movement in pixels that a scrollable group allows before a touch stops counting as a
    /// tap.
    /// </summary>
    protected const float scrollDeltaTreshold = 5;

    protected GUIPreset preset = null;
    protected GUIRect rect = null;

    protected List<GUIGroupItem> items = new List<GUIGroupItem>();
    protected IGUIGroupScrollObserver scrollObserver = null;
    protected bool scrollable = false;
    protected bool containsButtons = false;
    protected bool bounded = false;

    protected Vector2 scroll = Vector2.zero;
    protected int drawLayer = 0;

    protected float totalScrollDelta = 0;

    public GUIGroup(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height,
        bool scrollable, bool containsButtons, bool bounded):
        base(id, positionType)
    {
        this.preset = preset;
        rect = new GUIRect(preset, id, positionType, x, y, width, height);
        this.scrollable = scrollable;
        this.containsButtons = containsButtons;
        this.bounded = bounded;
        this.scroll = Vector2.zero;
        this.drawLayer = DEFAULT_DRAW_LAYER;
    }

    //
    // GUIItem interface
    //
    public override void DeInit()
    {
        foreach(var item in items){
            item.DeInit();
        }
    }

    public override void InitProfile(GUIProfileManager profileManager)
    {
        rect.InitProfile(profileManager);
        Update();
    }

    protected override void OnEnableChanged(bool enable)
    {
        foreach(var item in items){
            item.Item.FullyEnabled = enable;
        }
    }

    //
    // IMyTouchObserver interface
    //
    public void ProcessTouch(GUIButton button, MyTouch touch)
    {
        // Non-scrollable groups press buttons as soon as a touch begins; scrollable ones wait for
        // the end, so a drag can scroll instead.
        if(touch.phase == TouchPhase.Began)
        {
            if(!scrollable)
            {
                ProcessButtons(touch);
            }
            totalScrollDelta = 0;
        }
        else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            // A touch that ends or is canceled still counts as a tap if its summed moves stay
            // under the threshold: deltas (2, 1) then (1, 0) total 4, which is below 5.
            if(scrollable && totalScrollDelta < scrollDeltaTreshold)
            {
                ProcessButtons(touch);
            }
            totalScrollDelta = 0;
        }
        else
        {
            // Moves are summed as absolute x plus absolute y, so back-and-forth motion still adds
            // up.
            totalScrollDelta += Mathf.Abs(touch.deltaPosition.x) + Mathf.Abs(touch.deltaPosition.y);
        }

        if(scrollable)
        {
            Vector2 newScroll = scroll;
            // Content follows the finger, so the scroll offset moves against the touch delta.
            newScroll.x -= touch.deltaPosition.x;
            newScroll.y -= touch.deltaPosition.y;
            // Subclasses can clamp or adjust the scroll here; children are moved only when the
            // result differs.
            UpdateNewScroll(ref newScroll);
            if(newScroll != scroll)
            {
                scroll = newScroll;
                UpdateItems();
            }
        }

        if(scrollObserver != null)
        {
            // The observer sees every touch the group gets, whether or not it scrolled or pressed
            // a button.
            scrollObserver.ProcessTouch(button, touch);
        }
    }

    protected virtual void UpdateNewScroll(ref Vector2 newScroll)
    {
    }

    void ProcessButtons(MyTouch touch)
    {
        foreach(GUIGroupItem item in items)
        {
            // The first button in list order that the touch hits wins; later overlapping buttons
            // are not pressed.
            if(item.IsButton && item.Push(touch))
            {
                break;
            }
        }
    }

    //
    // IGUIGroup interface
    //
    public virtual Vector2 Scroll
    {
        get
        {
            return scroll;
        }
        set
        {
            if(scroll == value)
            {
                return;
            }
            scroll = value;
            UpdateItems();
        }
    }

    public IGUIGroupScrollObserver ScrollObserver
    {
        get
        {
            return scrollObserver;
        }
        set
        {
            scrollObserver = value;
        }
    }

    public bool Scrollable
    {
        get
        {
            return scrollable;
        }
    }

    public bool ContainsButtons
    {
        get
        {
            return containsButtons;
        }
    }

    public bool Bounded
    {
        get
        {
            return bounded;
        }
    }

    public override Rect ScreenRect
    {
        get
        {
            return rect.ScreenRect;
        }
        set
        {
            if(rect.ScreenRect == value)
            {
                return;
            }
            rect.ScreenRect = value;
            UpdateItems();
        }
    }

    public override int DrawLayer
    {
        get
        {
            return drawLayer;
        }
        set
        {
            if(drawLayer == value)
            {
                return;
            }
            drawLayer = value;
            foreach(var item in items)
            {
                item.UpdateDrawLayer(drawLayer);
            }
        }
    }

    public void Add(IGUIItem item, Vector2 offset, GUIButtonCallback buttonCallback)
    {
        // Children are profile-initialized on add, so they must not already be scaled by another
        // path, and placed at once at the group's scroll and layer.
        item.InitProfile(preset.Parent.ProfileManager);
        // The wrapper reads the child's rect and layer when it is built, so the profile init above
        // must come first.
        items.Add(new GUIGroupItem(this, item, offset, buttonCallback));
        items[items.Count - 1].UpdateRects(scroll);
        items[items.Count - 1].UpdateDrawLayer(drawLayer);
    }

    public void Add(IGUIItem item, Vector2 offset)
    {
        item.InitProfile(preset.Parent.ProfileManager);
        items.Add(new GUIGroupItem(this, item, offset));
        items[items.Count - 1].UpdateRects(scroll);
        items[items.Count - 1].UpdateDrawLayer(drawLayer);
    }

    public void Add(IGUIItem item)
    {
        // Keeps the item at its current screen position by deriving the offset from the group
        // origin and scroll.
        Vector2 offset = new Vector2(item.ScreenRect.x - ScreenRect.x + scroll.x, item.ScreenRect.y - ScreenRect.y + scroll.y);
        Add(item, offset);
    }

    public void Remove(IGUIItem item, bool deinit)
    {
        // Every entry holding this item is removed; i advances only when nothing was removed at
        // that index.
        for(int i = 0; i < items.Count; ){
            if(items[i].Item == item){
                if(deinit){
                    items[i].DeInit();
                }
                items.RemoveAt(i);
            } else {
                ++i;
            }
        }
    }

    public void Remove(int index, bool deinit)
    {
        if(index < 0 || index >= items.Count){
            return;
        }
        if(deinit){
            items[index].DeInit();
        }
        items.RemoveAt(index);
    }

    public void AddButtonCallback(IGUIItem item, GUIButtonCallback callback)
    {
        foreach(var i in items)
        {
            if(i.Item == item)
            {
                // += combines the new callback with any callback already set; on an item without a
                // button, this creates one.
                i.ButtonCallback += callback;
            }
        }
    }

    public IGUIItem GetItem(int index)
    {
        if(index < 0 || index >= items.Count)
        {
            return null;
        }
        return items[index].Item;
    }

    public GUIGroupItem GetGroupItem(int index)
    {
        if(index < 0 || index >= items.Count)
        {
            return null;
        }
        return items[index];
    }

    public int ItemsCount
    {
        get
        {
            return items.Count;
        }
    }

    public virtual void Update()
    {
        UpdateItems();
    }

    protected void UpdateItems()
    {
        foreach(var item in items){
            item.UpdateRects(scroll);
        }
    }

    public void Clear(bool deinit)
    {
        if(deinit)
        {
            // DeInit here acts on the children and restores their rects; the Update after clearing
            // has no children left to move.
            DeInit();
        }
        items.Clear();
        Update();
    }
}
