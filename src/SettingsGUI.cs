/*
 * Draws an on-screen panel for adjusting scene lighting while the game runs: an ambient grey
 * slider, a fog toggle, a fog-density slider, and watching of the fogColor field for edits. Init
 * copies the current RenderSettings into cached fields and runs on enable. OnGUI writes to
 * RenderSettings only when a control's value differs from its cache.
 */
using System;
using UnityEngine;

public class SettingsGUI : MonoBehaviour
{
	public Rect ambientSliderRect = new Rect(20f, 10f, 10f, 275f);

	public Rect ambientLabelRect = new Rect(10f, 290f, 40f, 20f);

	public Rect fogButtonRect = new Rect(50f, 10f, 50f, 30f);

	public Rect fogSliderRect = new Rect(60f, 40f, 10f, 245f);

	public Rect fogLabelRect = new Rect(50f, 290f, 50f, 20f);

	private float ambient;

	public Color fogColor;

	private Color realFogColor;

	private float fogDensity;

	public void Init()
	{
		Color ambientLight = RenderSettings.ambientLight;
		// Ambient becomes roughly the mean of the RGB channels: (0.3, 0.6, 0.9) gives 1.8 × 0.33 =
		// 0.594. Moving the slider writes that grey value to all three channels.
		this.ambient = (ambientLight.r + ambientLight.g + ambientLight.b) * 0.33f;
		this.fogColor = (this.realFogColor = RenderSettings.fogColor);
		this.fogDensity = RenderSettings.fogDensity;
	}

	private void OnEnable()
	{
		this.Init();
	}

	private void OnGUI()
	{
		float num = GUI.VerticalSlider(this.ambientSliderRect, this.ambient, 0f, 1f);
		if (num != this.ambient)
		{
			this.ambient = num;
			RenderSettings.ambientLight = new Color(this.ambient, this.ambient, this.ambient);
		}
		GUI.Label(this.ambientLabelRect, "a: " + Math.Round((double)this.ambient, 2));
		// The toggle reads RenderSettings.fog directly, so fog changes made elsewhere show up here
		// without any cache.
		bool flag = GUI.Toggle(this.fogButtonRect, RenderSettings.fog, "Fog");
		if (RenderSettings.fog != flag)
		{
			RenderSettings.fog = flag;
		}
		// The density slider ranges from 0 to 0.15.
		float num2 = GUI.VerticalSlider(this.fogSliderRect, this.fogDensity, 0f, 0.15f);
		if (num2 != this.fogDensity)
		{
			this.fogDensity = num2;
			RenderSettings.fogDensity = this.fogDensity;
		}
		GUI.Label(this.fogLabelRect, "f: " + Math.Round((double)this.fogDensity, 3));
		// realFogColor keeps the last applied color, so RenderSettings is written only when
		// Helpers.ColorsEqual reports that fogColor has changed.
		if (!Helpers.ColorsEqual(this.fogColor, this.realFogColor))
		{
			this.realFogColor = this.fogColor;
			RenderSettings.fogColor = this.fogColor;
		}
	}
}
