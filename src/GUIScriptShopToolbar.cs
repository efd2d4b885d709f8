/*
 * Shows the player's screws, coins, level and experience in the shop toolbar and tracks whether
 * the toolbar is visible. Show and Hide change the preset only when the visibility actually
 * changes.
 */
using UnityEngine;

public class GUIScriptShopToolbar : GUIScript
{
    /// <summary>
    /// Starts true because Init shows the preset straight away.
    /// </summary>
    bool isActive = true;

    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);
        // Values are filled before the first Show so the toolbar never appears with empty fields.
        Update();
        preset.Show();
    }

    public void Update() 
    {
        PlayerProfile player = PlayerProfile.Current;
        preset.SetText("toolbar_info_screws", player.Screws.ToString());
        preset.SetText("toolbar_info_coins", player.Cash.ToString());
        preset.SetText("toolbar_level_cnt", player.Level.ToString());
        // The experience label adds an " XP" suffix, for example 250 becomes "250 XP".
        preset.SetText("toolbar_level_xp", player.Experience.ToString() + " XP");
        preset.SetProgress("toolbar_level_progress", player.ExperienceProgress);
    }

    public void Show()
    {
        // Already visible: calling Show again does nothing, so repeated calls are harmless.
        if (isActive)
        {
            return;
        }

        isActive = true;
        preset.Show();
    }

    public void Hide()
    {
        if (!isActive)
        {
            return;
        }

        isActive = false;
        preset.Hide();
    }

    public bool IsActive
    {
        get { return isActive; }
    }
}
