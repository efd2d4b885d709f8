/*
 * Holds a Vector3 per device profile: the indexer maps profiles without a slot, such as iPadMini,
 * to iPhone, and the constructor fills only the iPhone vector. InitProfile copies the current
 * profile's entry into value. Get and the x, y and z accessors read that cached copy, so they
 * return zero before InitProfile and don't follow later changes to the per-profile fields.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIVector3
{
    public Vector3 iPhone; 
    public Vector3 iPhone4G;
    public Vector3 iPad;
    public Vector3 iPad3;
	public Vector3 android15;
	public Vector3 android2;
	public Vector3 android3;
	public Vector3 android4;
    
    [HideInInspector]
    public Vector3 value;
    
    public GUIVector3(float x, float y, float z)
	{
		iPhone = new Vector3(x, y, z);
	}
    
    public void InitProfile(GUIProfileManager pm)
	{
		value = this[pm.CurrentProfile];
	}
	
	public Vector3 this[GUIProfileID profileID]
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
	
	public Vector3 Get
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
	
	public float z
	{
		get { return value.z; }
	}
}
