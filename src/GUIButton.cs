/*
 * Turns touches into button presses for one GUI item, hit-testing them against the item's screen
 * rect grown by a border. ProcessTouch follows one touch at a time by its id. A touch that begins
 * inside the rect is captured, and every later phase of it goes to the hold callback. The push
 * callback fires either when the touch begins or when it ends or is canceled, chosen by
 * pushOnBegin. Pushed is a stateless hit test that GUIGroupItem uses instead of this tracking.
 */
using System;
using UnityEngine;


public class GUIButton : IGUIButton
{
    IGUIItem item = null;
    Rect screenRect = new Rect();
    RectOffset border = new RectOffset();
    Rect buttonRect = new Rect();
    GUIButtonCallback pushedCallback = null;
    GUIButtonCallback holdTouchCallback = null;
    bool pushOnBegin = true;
    bool holdTouch = true;

    /// <summary>
    /// Id of the captured touch, or -1 while no touch is held; only one touch is followed at a
    /// time.
    /// </summary>
    int touchID = -1;

    public string actionType = string.Empty;
    public string actionParam = string.Empty;

    public GUIButton(IGUIItem item, RectOffset border, bool pushOnBegin, bool holdTouch)
    {
        this.item = item;
        this.pushOnBegin = pushOnBegin;
        this.holdTouch = holdTouch;
        screenRect = item.ScreenRect;
        this.border = border;

        UpdateButtonRect();
    }

    public GUIButton(IGUIItem item, int border, bool pushOnBegin, bool holdTouch) :
        this(item, new RectOffset(border, border, border, border), pushOnBegin, holdTouch)
    {}

    public GUIButton(IGUIItem item, RectOffset border) :
        this(item, border, true, true)
    {}

    public GUIButton(IGUIItem item, int border) :
        this(item, border, true, true)
    {}

    public GUIButton(IGUIItem item) :
        this(item, 0)
    {}


    public bool ProcessTouch(MyTouch touch)
    {
        // A new touch is taken only when the item is fully enabled, no touch is held and the touch
        // starts inside ButtonRect. The return value is holdTouch here and false on every other
        // path.
        if(item.FullyEnabled && touch.phase == TouchPhase.Began)
        {
            if(touchID == -1)
            {
                if(ButtonRect.Contains(touch.position))
                {
                    touchID = touch.id;
                    if(holdTouchCallback != null)
                    {
                        holdTouchCallback(this, touch);
                    }
                    if(pushOnBegin && pushedCallback != null)
                    {
                        pushedCallback(this, touch);
                    }
                    return holdTouch;
                }
            }
        }
        else if(touchID != -1 && touchID == touch.id)
        {
            // Disabling the item mid-touch ends the hold: the phase is rewritten to Canceled, so
            // the callbacks see a cancel and the id is released below.
            if(!item.FullyEnabled)
            {
                touch.phase = TouchPhase.Canceled;
            }
            if(holdTouchCallback != null)
            {
                holdTouchCallback(this, touch);
            }
            if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                touchID = -1;
                if(!pushOnBegin && pushedCallback != null)
                {
                    pushedCallback(this, touch);
                }
            }
        }
        return false;
    }

    public bool Pushed(MyTouch touch)
    {
        return item.FullyEnabled && ButtonRect.Contains(touch.position);
    }

    //
    // IGUIButton interface
    //
    public Rect ButtonRect
    {
        get
        { 
            // Recomputes lazily when the item has moved or resized since the last read, so a moved
            // item is hit-tested at its new place.
            if(screenRect != item.ScreenRect)
            {
                UpdateButtonRect();
            }
            return buttonRect;
        }
    }

    void UpdateButtonRect()
    {
        screenRect = item.ScreenRect;
        // Grows the rect by the border on each side; for example, screen rect (10, 20, 100, 40)
        // with border 5 gives (5, 15, 110, 50).
        buttonRect = new Rect(screenRect.x - border.left, screenRect.y - border.top,
                              screenRect.width + border.left + border.right,
                              screenRect.height + border.top + border.bottom);
    }

    //
    // IGUIItem interface
    //
    public string ID
    {
        get
        { 
            return item.ID;
        }
    }

    public IGUIItem Item
    {
        get
        { 
            return item;
        }
    }

    public GUIButtonCallback PushedCallback
    {
        get
        {
            return pushedCallback;
        }
        set
        {
            pushedCallback = value;
        }
    }

    public GUIButtonCallback HoldTouchCallback
    {
        get
        {
            return holdTouchCallback;
        }
        set
        {
            holdTouchCallback = value;
        }
    }
}
