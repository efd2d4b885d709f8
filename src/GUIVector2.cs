/*
 * Holds a Vector2 per device profile; profiles without a slot, such as iPhone5G, fall to the
 * iPhone entry. The constructor sets only the iPhone vector, so other slots are zero unless
 * assigned. InitProfile caches the current profile's vector in value, and Get, x and y all read
 * that cache, so they return zero until InitProfile has run.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIVector2
{
    public Vector2 iPhone;
    public Vector2 iPhone4G;
    public Vector2 iPad;
    public Vector2 iPad3;
	public Vector2 android15;
	public Vector2 android2;
	public Vector2 android3;
	public Vector2 android4;
    
    [HideInInspector]
    public Vector2 value;
    
    public GUIVector2(float x, float y)
	{
		iPhone = new Vector2(x, y);
	}
    
    public void InitProfile(GUIProfileManager pm)
	{
		value = this[pm.CurrentProfile];
	}
	
	public Vector2 this[GUIProfileID profileID]
	{
		get
		{
			switch (profileID)
			{
				case GUIProfileID.iPhone: return iPhone;
				case GUIProfileID.iPhone4G: return iPhone4G;
				case GUIProfileID.iPad: return iPad;
				case GUIProfileID.iPad3: return iPad3;
				case GUIProfileID.Android15: return android15;
				case GUIProfileID.Android2: return android2;
				case GUIProfileID.Android3: return android3;
				case GUIProfileID.Android4: return android4;
				default: return iPhone;
			}
		}
	}
	
	public Vector2 Get
	{
		get { return value; }
	}
	
	public float x
	{
		get { return value.x; }
	}
	
	public float y
	{
		get { return value.y; }
	}
}
