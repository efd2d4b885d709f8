/*
 * On Start, copies the inspector fog settings into RenderSettings. When destroy is set, it also
 * removes itself: if an enabled SettingsGUI is on the same object, that GUI is re-synced through
 * Init and only this component is destroyed; otherwise the whole object is destroyed.
 */
using System;
using UnityEngine;

public class Settings : MonoBehaviour
{
	public bool destroy;

	public Color ambient;

	public bool useFog;

	public Color fogColor;

	public float fogDensity;

	private void DestroyThis()
	{
		SettingsGUI settingsGUI = base.gameObject.GetComponent(typeof(SettingsGUI)) as SettingsGUI;
		if (settingsGUI != null && settingsGUI.enabled)
		{
			// Called after the fog is applied, so the GUI's sliders start from the new values.
			settingsGUI.Init();
			UnityEngine.Object.Destroy(this);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
		RenderSettings.fog = this.useFog;
		RenderSettings.fogColor = this.fogColor;
		RenderSettings.fogDensity = this.fogDensity;
		if (this.destroy)
		{
			this.DestroyThis();
		}
	}
}
