/*
 * A GUI item that is just a rectangle plus per-profile data; images and groups use it to hold
 * their layout. Its screen rect is the stored rect itself, and it has no draw layer. InitProfile
 * hands the rect and its profiles to the profile manager once, unless the rect is fixed or the
 * preset turns profile init off.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIRect : GUIItem
{
    private GUIPreset preset;
    public Rect rect;
    /// <summary>
    /// Guards InitProfile, so the profile manager is called at most once per rect.
    /// </summary>
    bool profileInitialized = false;
    public GUIProfiles guiProfiles = new GUIProfiles();

    public GUIRect(GUIPreset preset, string id, GUIPositionType positionType, Rect rect):
        base(id, positionType)
    {
        this.preset = preset;
        this.rect = rect;
    }

    public GUIRect(GUIPreset preset, string id, GUIPositionType positionType, float x, float y, float width, float height):
        this(preset, id, positionType, new Rect(x, y, width, height))
    {
        this.preset = preset;
    }

    public GUIRect Clone(string id)
    {
        // Shallow copy: the rect value and the init flag are copied, so a clone of an initialized
        // rect is not initialized again, while guiProfiles stays shared with the original.
        var r = MemberwiseClone() as GUIRect;
        r.id = id;
        return r;
    }

    //
    // GUIItem interface
    //

    public override void InitProfile(GUIProfileManager profileManager)
    {
        if(profileInitialized){
            return;
        }
        profileInitialized = true;
        // Fixed rects keep their authored values regardless of profile.
        if(positionType != GUIPositionType.Fixed && preset.InitProfile)
        {
            profileManager.UpdateWithProfile(this, guiProfiles);
        }
    }

    public GUIProfiles GUIProfiles
    {
        get
        {
            return guiProfiles;
        }
    }

    public GUIProfileID DefaultResolutionType
    {
        get
        {
            return preset.DefaultResolutionType;
        }
    }

    public Rect Rect
    {
        get
        {
            return rect;
        }
        set
        {
            rect = value;
        }
    }

    public override Rect ScreenRect
    {
        get
        {
            return rect;
        }
        set
        {
            rect = value;
        }
    }

    public override int DrawLayer
    {
        get
        {
            // Has no layer of its own: reads always give 0 and writes are ignored.
            return 0;
        }
        set
        {
        }
    }

    public float x
    {
        get
        {
            return rect.x;
        }
        set
        {
            // Writes go straight into the stored struct field, so ScreenRect and Rect, which share
            // that field, see them at once.
            rect.x = value;
        }
    }

    public float xMin
    {
        get
        {
            return rect.xMin;
        }
    }

    public float xMax
    {
        get
        {
            return rect.xMax;
        }
    }

    public float yMin
    {
        get
        {
            return rect.yMin;
        }
    }

    public float yMax
    {
        get
        {
            return rect.yMax;
        }
    }

    public float y
    {
        get
        {
            return rect.y;
        }
        set
        {
            rect.y = value;
        }
    }

    public float width
    {
        get
        {
            return rect.width;
        }
        set
        {
            rect.width = value;
        }
    }

    public float height
    {
        get
        {
            return rect.height;
        }
        set
        {
            rect.height = value;
        }
    }
}
