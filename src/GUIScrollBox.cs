/*
 * Scrolls a group of items along one axis and keeps two values in step: a pixel scroll offset and
 * a 0..1 progress value. Each Update recomputes the scrollable range from the items' initial
 * rects, measured as how far their furthest edge reaches past the box's right and bottom edges,
 * plus a margin, and pulls the scroll back inside that range. Scroll changes can arrive through
 * the UpdateNewScroll override, a direct Scroll set or a Progress set; each one clamps its value
 * and then derives the other from it, so a slider can drive Progress while the wheel drives the
 * scroll.
 */
using UnityEngine;

/*==========================================================================================
 * 
 * 	Text scroll box contolled by slider or mouse wheel for PC build
 * 
 *==========================================================================================*/
public class GUIScrollBox : GUIGroup, IGUIScrollBox
{
    //
    // Fields
    //
    private GUIScrollBoxType scrollBoxType;
    /// <summary>
    /// Largest scroll offset on each axis, in pixels; UpdateRange rebuilds it, and it is just the
    /// margin when the content fits inside the box.
    /// </summary>
    private Vector2 range;
    /// <summary>
    /// Extra pixels added on each axis past the content's furthest edge, so the scroll can go that
    /// far beyond the last item.
    /// </summary>
    private Vector2 rangeMargin;
    /// <summary>
    /// Scroll position along the box's own axis as a fraction of range, from 0 at the start to 1 at
    /// the end.
    /// </summary>
    private float progress;

    //
    // Constructors
    //
    public GUIScrollBox(GUIPreset preset, string id, GUIPositionType positionType, int x, int y, int width, int height, GUIScrollBoxType scrollBoxType) : base(preset, id, positionType, x, y, width, height, true, true, true)
    {
        this.scrollBoxType = scrollBoxType;
        progress = 0;
        drawLayer = 0;   // always top possition for the best look with scrool buttons
    }

    /// <summary>
    /// Clamps a proposed scroll to the box's single axis and resets the other coordinate to the
    /// current scroll, so a vertical box ignores horizontal wheel movement. Example: with range.y
    /// 200 and newScroll.y 50, progress becomes 0.25; a zero range gives 0 instead of dividing by
    /// zero.
    /// </summary>
    protected override void UpdateNewScroll(ref Vector2 newScroll)
    {
        if (newScroll == scroll)
            return;

        if (scrollBoxType == GUIScrollBoxType.Horizontal)
        {
            newScroll.x = Mathf.Clamp(newScroll.x, 0, range.x);
            newScroll.y = scroll.y;
            progress = range.x != 0 ? newScroll.x / range.x : 0;
        }
        else if (scrollBoxType == GUIScrollBoxType.Vertical)
        {
            newScroll.x = scroll.x;
            newScroll.y = Mathf.Clamp(newScroll.y, 0, range.y);
            progress = range.y != 0 ? newScroll.y / range.y : 0;
        }
    }

    //
    // Properties
    //
    public GUIScrollBoxType ScrollBoxType
    {
        get { return scrollBoxType; }
    }

    public override Vector2 Scroll
    {
        get
        {
            return base.Scroll;
        }
        set
        {
            // Clamps both axes, unlike UpdateNewScroll, which pins the other axis; progress then
            // follows only the box's own axis.
            base.Scroll = new Vector2(Mathf.Clamp(value.x, 0, range.x), Mathf.Clamp(value.y, 0, range.y));

            if (scrollBoxType == GUIScrollBoxType.Horizontal)
            {
                progress = range.x != 0 ? scroll.x / range.x : 0;
            }
            else if (scrollBoxType == GUIScrollBoxType.Vertical)
            {
                progress = range.y != 0 ? scroll.y / range.y : 0;
            }
        }
    }

    //
    // IGUIScrollBox implementation
    //
    public float Progress
    {
        get { return progress; }
        set
        {
            // Out-of-range values are clamped, so setting 1.5 behaves like 1 and scrolls to the
            // full range.
            value = Mathf.Clamp01(value);

            if (progress == value)
                return;

            progress = value;

            if (scrollBoxType == GUIScrollBoxType.Horizontal)
            {
                scroll.x = progress * range.x;
            }
            else if (scrollBoxType == GUIScrollBoxType.Vertical)
            {
                scroll.y = progress * range.y;
            }
            else
            {
                Debug.Log("GUIScrollBox.Progress: unknown scroll box type: " + scrollBoxType);
            }

            // This setter writes the scroll field directly, so the items are refreshed here
            // explicitly.
            UpdateItems();
        }
    }

    public Vector2 Range
    {
        get { return range; }
    }

    public Vector2 RangeMargin
    {
        get
        {
            return rangeMargin;
        }
        set
        {
            if (rangeMargin == value)
                return;

            rangeMargin = value;

            UpdateRange();
        }
    }

    public override void Update()
    {
        base.Update();

        UpdateRange();
    }

    /// <summary>
    /// Example: with the box rect ending at x 300, an item whose initial rect ends at x 450 gives
    /// range.x = 150 + margin, while an item ending at 250 gives 0 + margin.
    /// </summary>
    private void UpdateRange()
    {
        range = Vector2.zero;
        foreach (GUIGroupItem item in items)
        {
            if (item.InitScreenRect.xMax > range.x)
                range.x = item.InitScreenRect.xMax;

            if (item.InitScreenRect.yMax > range.y)
                range.y = item.InitScreenRect.yMax;
        }
        range.x = Mathf.Max(0, range.x - rect.Rect.xMax) + rangeMargin.x;
        range.y = Mathf.Max(0, range.y - rect.Rect.yMax) + rangeMargin.y;

        // Shrinking content can leave the scroll beyond the new range, so it is cut back to fit.
        scroll.x = Mathf.Min(scroll.x, range.x);
        scroll.y = Mathf.Min(scroll.y, range.y);
    }
}
