/*
 * Base for scripts bound to a preset: Init stores the owning manager and preset, and Initialized
 * is true only once both are non-null.
 */
using UnityEngine;
using System;

[Serializable]
public class GUIScript
{
	protected GUIPresetManager manager;
	protected GUIPreset preset;
	
	public virtual void Init(GUIPresetManager manager, GUIPreset preset)
	{
		this.manager = manager;
		this.preset = preset;
	}
	
	public bool Initialized
	{
		get { return manager != null && preset != null; }
	}
	
	public GUIPreset Preset
	{
		get { return preset; }
	}
}
