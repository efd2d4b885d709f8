/*
 * Drives the repair and refill screen: four groups, each a progress bar with a cost label and
 * screw icon, show one CarProgress value of the current car and the screw price to raise it. The
 * script creates the groups once in Init; each Update call then refreshes all of them from the
 * given CarSetup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Binds the three "repair_" + name elements, such as "repair_engine_bar", to one CarProgress
/// value.
/// </summary>
public class GUIRepairGroup
{
    CarProgress progressType;
    IGUIImage iconScrew;
    IGUITextField textCost;
    IGUIProgressBar progressBar;

    public GUIRepairGroup(GUIPreset preset, string name, CarProgress progressType)
    {
        this.progressType = progressType;
        iconScrew = preset.GetImage("repair_" + name + "_screw");
        textCost = preset.GetTextField("repair_" + name + "_cost");
        progressBar = preset.GetProgressBar("repair_" + name + "_bar");
    }

    public void Update(CarSetup carSetup)
    {
        float progress = carSetup.GetProgress(progressType);
        progressBar.Progress = progress;
        // Only an exact 1 counts as full; any lower value keeps the screw icon and shows the
        // upgrade price.
        if (progress == 1f) // max progress reached
        {
            iconScrew.GameplayEnabled = false;
            // Nitro's full state shows the translated "text_full" text, the other groups show
            // "100%".
            textCost.Text = progressType == CarProgress.Nitro ? Multilanguage.Get("text_full") : "100%";
        }
        else
        {
            iconScrew.GameplayEnabled = true;
            textCost.Text = GameManager.Data.GetCarUpgradePrice(carSetup, progressType).ToString();
        }
    }
}

public class GUIScriptRepairRefill : GUIScript
{
    List<GUIRepairGroup> groups = new List<GUIRepairGroup>();

    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);
        // Groups are created before translations are applied so the whole preset, including their
        // labels, is covered.
        CreateGroups();
        preset.UpdateTranslates();
    }

    void CreateGroups()
    {
        // Each preset group name maps to one stat: body to Acceleration, engine to Speed, wheel to
        // Handling and petrol to Nitro.
        groups.Add(new GUIRepairGroup(preset, "body", CarProgress.Acceleration));
        groups.Add(new GUIRepairGroup(preset, "engine", CarProgress.Speed));
        groups.Add(new GUIRepairGroup(preset, "wheel", CarProgress.Handling));
        groups.Add(new GUIRepairGroup(preset, "petrol", CarProgress.Nitro));
    }

    public void Update(CarSetup carSetup)
    {
        foreach(GUIRepairGroup group in groups)
        {
            group.Update(carSetup);
        }
    }
}
