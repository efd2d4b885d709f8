/*
 * Combines a background item and a thumb image into a slider whose progress, 0 to 1, sets the
 * thumb's position along the background in one of four directions. ProcessTouch turns a touch into
 * progress. Every change to progress, direction or the background's rect moves the thumb through
 * UpdateThumbRect. The slider's own rect and draw layer are the background's, and the thumb is
 * kept 100 layers above it. Enable state, profile setup and teardown are passed on to both parts.
 */
using UnityEngine;

/*==========================================================================================
 * 
 * 	Slider - you can set range from 0 to 1
 * 
 *==========================================================================================*/
public class GUISlider : GUIItem, IGUISlider
{
    //
    // Fields
    //
    private GUISliderType sliderType;
    /// <summary>
    /// Supplies the slider's rect, position type and draw layer; the thumb moves inside it.
    /// </summary>
    private IGUIItem background;
    /// <summary>
    /// Only the thumb's position is changed here; its size is kept and sets how far it can travel.
    /// </summary>
    private IGUIImage thumb;
    /// <summary>
    /// Clamped to 0..1 by the Progress setter; 0 puts the thumb at the start edge for the slider's
    /// direction.
    /// </summary>
    private float progress;

    //
    // Constructors
    //
    public GUISlider(GUIPreset preset, string id, GUISliderType sliderType, IGUIItem background, IGUIImage thumb)
        : base(id, background.PositionType)
    {
        this.sliderType = sliderType;
        this.background = background;
        this.thumb = thumb;
        // thumb should be always on top and always accessible by TouchControll
        thumb.DrawLayer = background.DrawLayer + 100;

        progress = 0;
        // Places the thumb at progress 0 as soon as both parts are known.
        UpdateThumbRect();
    }

    //
    // Methods
    //
    public override void DeInit()
    {
        background.DeInit();
        thumb.DeInit();
    }

    public override void InitProfile(GUIProfileManager profileManager)
    {
        background.InitProfile(profileManager);
        thumb.InitProfile(profileManager);
        // Runs after both parts' InitProfile, so the thumb is placed against their rects as they
        // stand at that point.
        UpdateThumbRect();
    }

    protected override void OnEnableChanged(bool enable)
    {
        background.FullyEnabled = enable;
        thumb.FullyEnabled = enable;
    }

    /// <summary>
    /// Travel runs from the background's start edge to its end edge minus the thumb's size, so the
    /// thumb never sticks out past the background. Example: background x 100, width 200 and thumb
    /// width 40 give an x range of 100..260, and progress picks a point between those bounds.
    /// </summary>
    private void UpdateThumbRect()
    {
        if (sliderType == GUISliderType.LeftToRight)
        {
            Range xRange = new Range(background.ScreenRect.x, background.ScreenRect.xMax - thumb.ScreenRect.width);

            Rect newThumbRect = thumb.ScreenRect;
            newThumbRect.x = xRange.Lerp(progress);
            // Centres the thumb on the cross axis and rounds to whole pixels. Example: background
            // height 30 and thumb height 20 put the thumb at background y + 5.
            newThumbRect.y = background.ScreenRect.y
                + Mathf.Round((background.ScreenRect.height - thumb.ScreenRect.height) * 0.5f);
            thumb.ScreenRect = newThumbRect;
        }
        else if (sliderType == GUISliderType.RightToLeft)
        {
            Range xRange = new Range(background.ScreenRect.x, background.ScreenRect.xMax - thumb.ScreenRect.width);

            Rect newThumbRect = thumb.ScreenRect;
            // Reversed directions pass 1 - progress, so progress 0 sits at the right end, or at
            // the bottom for BottomUp.
            newThumbRect.x = xRange.Lerp(1 - progress);
            newThumbRect.y = background.ScreenRect.y + Mathf.Round((background.ScreenRect.height - thumb.ScreenRect.height) * 0.5f);
            thumb.ScreenRect = newThumbRect;
        }
        else if (sliderType == GUISliderType.TopDown)
        {
            Range yRange = new Range(background.ScreenRect.y, background.ScreenRect.yMax - thumb.ScreenRect.height);

            Rect newThumbRect = thumb.ScreenRect;
            newThumbRect.y = yRange.Lerp(progress);
            newThumbRect.x = background.ScreenRect.x + Mathf.Round((background.ScreenRect.width - thumb.ScreenRect.width) * 0.5f);
            thumb.ScreenRect = newThumbRect;
        }
        else if (sliderType == GUISliderType.BottomUp)
        {
            Range yRange = new Range(background.ScreenRect.y, background.ScreenRect.yMax - thumb.ScreenRect.height);

            Rect newThumbRect = thumb.ScreenRect;
            newThumbRect.y = yRange.Lerp(1 - progress);
            newThumbRect.x = background.ScreenRect.x + Mathf.Round((background.ScreenRect.width - thumb.ScreenRect.width) * 0.5f);
            thumb.ScreenRect = newThumbRect;
        }
        else
        {
            Debug.Log("GUISlider.UpdateThumbRect: unknown slider type: " + sliderType);
        }
    }

    //
    // IGUISlider implementation
    //
    public void ProcessTouch(GUIButton button, MyTouch touch)
    {
        // Subtracts half the thumb's size from the touch so the thumb's centre follows the finger;
        // the Progress setter then clamps the result, so a touch past either end pins the thumb at
        // that end. Example: on the background above, a touch at x 200 becomes 180 before it is
        // normalised.
        if (sliderType == GUISliderType.LeftToRight)
        {
            Range xRange = new Range(background.ScreenRect.x, background.ScreenRect.xMax - thumb.ScreenRect.width);
            Progress = xRange.Normalize(touch.position.x - thumb.ScreenRect.width * 0.5f);
        }
        else if (sliderType == GUISliderType.RightToLeft)
        {
            Range xRange = new Range(background.ScreenRect.x, background.ScreenRect.xMax - thumb.ScreenRect.width);
            // The normalised value is inverted, so moving the touch to the left raises progress.
            Progress = 1 - xRange.Normalize(touch.position.x - thumb.ScreenRect.width * 0.5f);
        }
        else if (sliderType == GUISliderType.TopDown)
        {
            Range yRange = new Range(background.ScreenRect.y, background.ScreenRect.yMax - thumb.ScreenRect.height);
            Progress = yRange.Normalize(touch.position.y - thumb.ScreenRect.height * 0.5f);
        }
        else if (sliderType == GUISliderType.BottomUp)
        {
            Range yRange = new Range(background.ScreenRect.y, background.ScreenRect.yMax - thumb.ScreenRect.height);
            Progress = 1 - yRange.Normalize(touch.position.y - thumb.ScreenRect.height * 0.5f);
        }
        else
        {
            Debug.Log("GUISlider.ProcessTouch: unknown slider type: " + sliderType);
        }
    }

    public GUISliderType SliderType
    {
        get
        {
            return sliderType;
        }
        set
        {
            if (sliderType == value)
                return;

            sliderType = value;

            // Progress is kept, and the thumb moves to the matching spot for the new direction.
            UpdateThumbRect();
        }
    }

    public float Progress
    {
        get
        {
            return progress;
        }
        set
        {
            value = Mathf.Clamp01(value);

            // An unchanged value skips moving the thumb.
            if (progress == value)
                return;

            progress = value;

            UpdateThumbRect();
        }
    }

    public override UnityEngine.Rect ScreenRect
    {
        get
        {
            return background.ScreenRect;
        }
        set
        {
            // Only the background is moved; the thumb is then recomputed from it at the same
            // progress.
            background.ScreenRect = value;
            UpdateThumbRect();
        }
    }
    public override int DrawLayer
    {
        get
        {
            return background.DrawLayer;
        }
        set
        {
            background.DrawLayer = value;
            // Uses the same +100 offset as the constructor, so the thumb stays above the
            // background after any layer change.
            thumb.DrawLayer = value + 100;
        }
    }
}
