/*
 * Holds one texture per device profile. InitProfile caches the current profile's texture in value
 * and falls back to the iPhone texture when that slot is empty. The indexer also maps profiles
 * without a slot, such as iPhone5G and iPadMini, to iPhone. Get returns the cached texture, so it
 * is null until InitProfile runs.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextures
{
    public Texture iPhone;
    public Texture iPhone4G;
    public Texture iPad;
    public Texture iPad3;
	public Texture android15;
	public Texture android2;
	public Texture android3;
	public Texture android4;
    
    [HideInInspector]
    public Texture value;
    
    public void InitProfile(GUIProfileManager pm)
	{
		value = this[pm.CurrentProfile];
		
		if (value == null)
		{
			value = iPhone;
		}
	}
	
	public Texture this[GUIProfileID profileID]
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
	
	public Texture Get
	{
		get { return value; }
	}
}
