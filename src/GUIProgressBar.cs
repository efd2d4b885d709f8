/*
 * A progress bar made of a background item and a progress image wrapped in a GUIScalableImage,
 * whose scale is the progress. The bar is kept centered on the background and drawn 100 layers
 * above it. Moving, re-layering, enabling or profile-initializing the bar is passed on to both
 * parts.
 */
using System;
using UnityEngine;


public class GUIProgressBar : GUIItem, IGUIItem, IGUIProgressBar
{
    private GUIProgressBarType progressBarType;
    private IGUIItem background = null;
    private GUIScalableImage scalableProgressBar = null;

    public GUIProgressBar(GUIPreset preset, string id, GUIProgressBarType progressBarType, IGUIItem background, IGUIImage progressBar):
        base(id, background.PositionType)
    {
        this.progressBarType = progressBarType;
        // The image is lifted above the background before it is wrapped, and the DrawLayer setter
        // keeps the +100 gap.
        progressBar.DrawLayer = background.DrawLayer + 100;
        this.background = background;
        this.scalableProgressBar = new GUIScalableImage(preset, progressBar, GetScalableImageType(progressBarType));

        UpdateProgressBarRect();
    }

    public override void DeInit()
    {
        background.DeInit();
        scalableProgressBar.DeInit();
    }

    public static GUIScalableImage.ScaleType GetScalableImageType(GUIProgressBarType progressBarType)
    {
        // Maps between the two enums by member name, so each bar type needs a ScaleType of the
        // same name; otherwise Enum.Parse throws ArgumentException.
        return (GUIScalableImage.ScaleType)Enum.Parse(typeof(GUIScalableImage.ScaleType), Enum.GetName(typeof(GUIProgressBarType), progressBarType));
    }

    public override void InitProfile(GUIProfileManager profileManager)
    {
        background.InitProfile(profileManager);
        scalableProgressBar.InitProfile(profileManager);
        // The profile may resize both parts, so the bar is centered again afterwards.
        UpdateProgressBarRect();
    }

    protected override void OnEnableChanged(bool enable)
    {
        background.FullyEnabled = enable;
        scalableProgressBar.Image.FullyEnabled = enable;
    }

    void UpdateProgressBarRect()
    {
        Rect scalableRect = scalableProgressBar.ScreenRect;
        // Centers the bar without resizing it, rounding to whole pixels: a background at x 10 with
        // width 200 and a bar 150 wide puts the bar at 10 + 25 = 35.
        scalableRect.x = background.ScreenRect.x + Mathf.Round((background.ScreenRect.width - scalableRect.width)/2);
        scalableRect.y = background.ScreenRect.y + Mathf.Round((background.ScreenRect.height - scalableRect.height)/2);
        scalableProgressBar.ScreenRect = scalableRect;
    }

    public GUIProgressBarType ProgressBarType
    {
        get
        {
            return progressBarType;
        }
        set
        {
            if(progressBarType == value)
            {
                return;
            }
            progressBarType = value;
            scalableProgressBar.Type = GetScalableImageType(value);
        }
    }

    public float Progress
    {
        get
        {
            return scalableProgressBar.Scale;
        }
        set
        {
            scalableProgressBar.Scale = value;
        }
    }

    public IGUISprite ProgressSprite
    {
        get
        {
            return scalableProgressBar.Sprite;
        }
        set
        {
            scalableProgressBar.Sprite = value;
        }
    }

    public override Rect ScreenRect
    {
        get
        {
            return background.ScreenRect;
        }
        set
        {
            background.ScreenRect = value;
            // Only the background takes the new rect; the bar keeps its size and is centered
            // again.
            UpdateProgressBarRect();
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
            scalableProgressBar.Image.DrawLayer = value + 100;
        }
    }
}
