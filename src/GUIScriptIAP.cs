/*
 * Fills the shop's eight pack tiles, four screw packs and four coin packs, with the price string
 * and amount taken from the game data for each IAPID.
 */
using UnityEngine;

public class GUIScriptIAP : GUIScript
{
    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);
    }

    void UpdateIcon(string type, int index, IAPID iapID)
    {
        IAPData data = GameManager.Data.GetIAPData(iapID);
        // Element ids follow "iap_" + type + field + index, so Screws2 writes "iap_screws_price2"
        // and "iap_screws_count2".
        preset.SetText("iap_" + type + "_price" + index, data.PriceString);
        preset.SetText("iap_" + type + "_count" + index, data.count.ToString());
    }
    public void Update()
    {
        UpdateIcon("screws", 1, IAPID.Screws1);
        UpdateIcon("screws", 2, IAPID.Screws2);
        UpdateIcon("screws", 3, IAPID.Screws3);
        UpdateIcon("screws", 4, IAPID.Screws4);

        UpdateIcon("coins", 1, IAPID.Coins1);
        UpdateIcon("coins", 2, IAPID.Coins2);
        UpdateIcon("coins", 3, IAPID.Coins3);
        UpdateIcon("coins", 4, IAPID.Coins4);
    }
}
