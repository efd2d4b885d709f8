/*
 * Pairs a device profile with a position rule and rectangle; the GUIProfiles indexer scans
 * linearly, returns the first entry with a matching ID, or null when none matches.
 */
using UnityEngine;
using System;

[Serializable]
public class GUIProfile
{
	public GUIProfileID profileID;
	public GUIPositionType positionType;
	public Rect screenRect;
}

[Serializable]
public class GUIProfiles
{
	public GUIProfile[] profiles = new GUIProfile[0];
	
	public GUIProfile this[GUIProfileID profileID]
	{
		get
		{
			foreach (GUIProfile profile in profiles)
			{
				if (profile.profileID == profileID)
				{
					return profile;
				}
			}
			
			return null;
		}
	}
}
