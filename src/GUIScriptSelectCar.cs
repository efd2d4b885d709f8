/*
 * Fills the car-selection screen for one car: stat bars, description, prices and required level,
 * and shows only the elements that fit the car's state. A locked car offers coins always and
 * screws only once the player's level reaches minLevel, with the level badge otherwise. An
 * unlocked car offers design and refill buttons and is marked either as available or as the car
 * currently chosen.
 */
using UnityEngine;

public class GUIScriptSelectCar : GUIScript
{
    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);
    }

    public void Update(CarInfo carInfo)
    {
        preset.SetProgress("progress_speed", carInfo.SpeedProgress);
        preset.SetProgress("progress_acceleration", carInfo.AccelerationProgress);
        preset.SetProgress("progress_handling", carInfo.HandlingProgress);
        // The description key is "selectcar_info" plus the car number, so car 4 reads
        // "selectcar_info4".
        preset.SetText("selectcar_info", Multilanguage.Get("selectcar_info" + carInfo.carNumber.ToString()));
        preset.SetText("selectcar_coincnt", carInfo.cashPrice.ToString());
        preset.SetText("selectcar_screwcnt", carInfo.screwsPrice.ToString());
        preset.SetText("selectcar_levelicon_lvl", carInfo.minLevel.ToString());

        bool isUnlocked = !PlayerProfile.Current.IsLocked(carInfo.lockID);
        bool isMinLevelReached = PlayerProfile.Current.Level >= carInfo.minLevel;
        bool isCarSelected = PlayerProfile.Current.CurrentCar == carInfo.carNumber;
        // The screw price group and the level badge below are never shown together, since they
        // depend on opposite values of isMinLevelReached.
        preset.Enable("selectcar_screwbg", !isUnlocked && isMinLevelReached);
        preset.Enable("selectcar_screwicon", !isUnlocked && isMinLevelReached);
        preset.Enable("selectcar_screwcnt", !isUnlocked && isMinLevelReached);
        preset.Enable("selectcar_coinbg", !isUnlocked);
        preset.Enable("selectcar_coinicon", !isUnlocked);
        preset.Enable("selectcar_coincnt", !isUnlocked);
        preset.Enable("selectcar_leveliconframe", !isUnlocked && !isMinLevelReached);
        preset.Enable("selectcar_levelicon_lvl", !isUnlocked && !isMinLevelReached);
        preset.Enable("selectcar_design_bt", isUnlocked);
        preset.Enable("selectcar_refill_bt", isUnlocked);
        // For an unlocked car exactly one of these two labels is shown, depending on whether it is
        // the profile's current car.
        preset.Enable("selectcar_available", isUnlocked && !isCarSelected);
        preset.Enable("selectcar_carselectedINFO", isUnlocked && isCarSelected);

        // Hard-coded: show additional info when car #10 is selected
        bool isCarNumber10Selected = carInfo.carNumber == 9;
        preset.Enable("select_car_specialinfoBg", isCarNumber10Selected);
        preset.Enable("select_car_specialinfo1", isCarNumber10Selected);
        preset.Enable("select_car_specialinfo2", isCarNumber10Selected);
    }

    /// <summary>
    /// Toggles both scroll arrows together.
    /// </summary>
    public void ShowNavigationButtons(bool show)
    {
        preset.Enable("selectcar_scroll_left", show);
        preset.Enable("selectcar_scroll_right", show);
    }
}
