/*
 * Base for GUI items: it holds the id, position type and enable state, and leaves rect, layer,
 * bounds, teardown and profile setup to subclasses. An item counts as fully enabled when
 * alwaysEnabled is set, or when both enabled and gameplayEnabled are. Every setter fires
 * OnEnableChanged only when that combined value actually flips.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class GUIItem: IGUIItem
{
    public string id;
    public GUIPositionType positionType;
    /// <summary>
    /// Items start disabled, so they are not fully enabled until something enables them or sets
    /// alwaysEnabled.
    /// </summary>
    protected bool enabled = false;
    protected bool gameplayEnabled = true;
    protected bool alwaysEnabled = false;

    public GUIItem(string id, GUIPositionType positionType)
    {
        this.id = id;
        this.positionType = positionType;
    }

    //
    // IGUIItem interface
    // 
    public string ID
    {
        get
        {
            return id;
        }
    }

    public GUIPositionType PositionType
    {
        get
        {
            return positionType;
        }
    }

    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            // Compares the combined state before and after the change, so with alwaysEnabled on,
            // toggling enabled fires nothing.
            bool fe = FullyEnabled;
            enabled = value;
            if(fe != FullyEnabled){
                OnEnableChanged(FullyEnabled);
            }
        }
    }

    public bool GameplayEnabled
    {
        get
        {
            return gameplayEnabled;
        }
        set
        {
            bool fe = FullyEnabled;
            gameplayEnabled = value;
            if(fe != FullyEnabled){
                OnEnableChanged(FullyEnabled);
            }
        }
    }

    public bool FullyEnabled
    {
        get
        {
            return alwaysEnabled || enabled && gameplayEnabled;
        }
        set
        {
            bool fe = FullyEnabled;
            // Sets both flags at once; while alwaysEnabled is on, setting false leaves the item
            // fully enabled and fires nothing.
            enabled = gameplayEnabled = value;
            if(fe != FullyEnabled){
                OnEnableChanged(FullyEnabled);
            }
        }
    }

    public bool AlwaysEnabled
    {
        get
        {
            return alwaysEnabled;
        }
        set
        {
            bool fe = FullyEnabled;
            alwaysEnabled = value;
            if(fe != FullyEnabled){
                OnEnableChanged(FullyEnabled);
            }
        }
    }

    protected virtual void OnEnableChanged(bool enable)
    {
    }

    public abstract Rect ScreenRect
    {
        get;
        set;
    }

    public virtual Rect Bounds
    {
        get
        {
            // By default an item has no bounds: reads give an empty rect and writes are ignored.
            return new Rect();
        }
        set
        {
        }
    }

    public abstract int DrawLayer
    {
        get;
        set;
    }

    public virtual void DeInit()
    {
    }

    public virtual void InitProfile(GUIProfileManager profileManager)
    {
    }
}
