/*
 * Holds a float per device profile, and the indexer maps profiles without a slot, such as
 * iPhone5G, to the iPhone value. The constructor fills only iPhone and leaves the others at 0.
 * InitProfile copies the current profile's value into value with no fallback, so an unset slot
 * yields 0.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIValue
{
    public float iPhone;
    public float iPhone4G;
    public float iPad;
    public float iPad3;
	public float android15;
	public float android2;
	public float android3;
	public float android4;
    
    [HideInInspector]
    public float value;
    
    public GUIValue(float v)
	{
		iPhone = v;
	}
    
    public void InitProfile(GUIProfileManager pm)
	{
		value = this[pm.CurrentProfile];
	}
	
	public float this[GUIProfileID profileID]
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
	
	public float Get
	{
		get { return value; }
	}
}
