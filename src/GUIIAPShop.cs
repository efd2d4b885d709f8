using UnityEngine;

/// <summary>
/// Manager for in app purchases
/// </summary>
public class GUIIAPShop : GUIPresetManager, IKeyListener, ITranslateFormatter
{
    /// <summary>
    /// Name of in app purchases preset
    /// </summary>
    private const string IAP_PRESET = "iap";

    /// <summary>
    /// Top toolbar where user could check his money and screws
    /// </summary>
    private GUIScriptShopToolbar toolbar;

    /// <summary>
    /// Callback which is called when script shutdowns
    /// </summary>
    private GUIInAppPurchaseCallback exitCallback;

    /// <summary>
    /// In app purchase ID which user selected to buy
    /// </summary>
    private IAPID currentIAPID;

    /// <summary>
    /// Script which manages all in app purchases presets
    /// </summary>
    private GUIScriptIAP iap = new GUIScriptIAP();

    /// <summary>
    /// Reference to instance of not destroyed when in app store window is open script GUIIAPShop
    /// </summary>
    private static GUIIAPShop instance = null;

    /// <summary>
    /// Show in app purchase menu
    /// </summary>
    /// <param name="toolbar">Top toolbar for update to show new ammount of money and screws</param>
    /// <param name="exitCallback">
    /// Callback that called when iap script witr is going to be closed
    /// </param>
    public static void Show(GUIScriptShopToolbar toolbar, GUIInAppPurchaseCallback exitCallback)
    {
        GameObject go = new GameObject("GUIInAppPurchase");
        // Every Show makes a new object and overwrites the static reference, so IsActive reports
        // the latest one.
        instance = go.AddComponent<GUIIAPShop>();
        instance.presets = new string[] { IAP_PRESET };
        instance.toolbar = toolbar;
        instance.exitCallback = exitCallback;
        // Registered so dialog texts with store placeholders are filled from this instance.
        Multilanguage.AddTranslateFormatter(instance);
        TapjoyProxy.currencyUpdateCallback += instance.TapjoyCurrencyUpdated;
    }

    /// <summary>
    ///  Initializes script
    /// </summary>
    private void Start()
    {
        GameManager.GUIManager.Atlas.StartSession();
        GameManager.InputManager.Register(this);
        // инициализируем систему GUILib
        Load();
        iap.Init(this, GetPreset(IAP_PRESET));
        // Prices must be fetched from the store once before the store preset can be shown.
        if (!InAppPurchase.PricesInitialized)
        {
            IAPInitPrices();
        }
        else
        {
            SwitchPreset(IAP_PRESET);
        }
        GameAnalytics.MenuVisit(IAP_PRESET);
    }

    /// <summary>
    /// Hides in app purchase menu
    /// </summary>
    public static void Hide()
    {
        if (instance == null) return;
        // Handlers are removed first so no callbacks reach an instance being torn down.
        TapjoyProxy.currencyUpdateCallback -= instance.TapjoyCurrencyUpdated;
        Multilanguage.RemoveTranslateFormatter(instance);
        if (instance.currentPreset != null)
        {
            instance.currentPreset.Hide();
            // Teardown waits for the hide animation; the reference clears at once so IsActive is
            // false straight away.
            instance.StartCoroutine(instance.HideCoroutine());
        }
        else
        {
            // Without a shown preset there is nothing to animate, so teardown is immediate.
            if (instance.parent != null)
            {
                instance.parent.Atlas.EndSession();
            }
            GameManager.InputManager.Remove(instance);
            Destroy(instance.gameObject);
        }
        instance = null;
    }

    /// <summary>
    /// Coroutine that removes script after all GUI objects show finished
    /// </summary>
    private System.Collections.IEnumerator HideCoroutine()
    {
        // Polled every half second until the preset's items stop moving.
        while (currentPreset.MovingItemsInProgress)
        {
            yield return new WaitForSeconds(0.5f);
        }
        Clear();
        if (parent != null)
        {
            parent.Atlas.EndSession();
        }
        GameManager.InputManager.Remove(this);
        Destroy(gameObject);
        yield return null;
    }

    /// <summary>
    /// Property that shows if script is shown
    /// </summary>
    public static bool IsActive
    {
        get { return instance != null; }
    }

    public bool IsValidFormatter(string id, string text)
    {
        return text.Contains("<APP_STORE_ITEM>") || text.Contains("<APP_STORE_PRICE>");
    }

    /// <summary>
    /// Iapd format for dialog boxes
    /// </summary>
    public string Format(string text)
    {
        // Uses the last item the user tried to buy, so it only makes sense after Buy.
        IAPData data = GameManager.Data.GetIAPData(currentIAPID);
        string item = data.count + " " + Multilanguage.Get(data.translate);
        return text.Replace("<APP_STORE_ITEM>", item).Replace("<APP_STORE_PRICE>", data.PriceString);
    }

    /// <summary>
    /// Processes user interactions with GUI (buttons touches)
    /// </summary>
    /// <param name="actionType">Type of button (open, select, buy...)</param>
    /// <param name="actionParam">
    /// Parameter that button hold. For open - preset name for open,
    /// for Select - object to select, for buy - name of parameter to buy</param>
    public override void CustomButtonAction(string actionType, string actionParam)
    {
        if ((currentPreset != null && currentPreset.MovingItemsInProgress) || GUIDialogBox.IsActive)
        {
            return;
        }

        if (actionType == "buy_iap")
        {
            Buy(actionParam);
        }
        else if (actionType == "get_free")
        {
            if (actionParam == "screws")
            {
                TapjoyProxy.ShowFreeScrews();
            }
            else if (actionParam == "coins")
            {
                TapjoyProxy.ShowFreeCoins();
            }
        }
    }

    /// <summary>
    /// Processes press and hold buttons
    /// </summary>
    public override void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam)
    {

    }

    /// <summary>
    /// Processes any preset showing
    /// </summary>
    public override void OnPresetShow(string presetName)
    {
        if (presetName == IAP_PRESET)
        {
            iap.Update();
            if (toolbar != null)
            {
                toolbar.Show();
            }
        }
    }

    /// <summary>
    /// Initializes in app purchases prices
    /// </summary>
    private void IAPInitPrices()
    {
        GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.OpenAppStore, InitPricesDialogCallback);
        if (toolbar != null)
        {
            toolbar.Hide();
        }
    }

    /// <summary>
    /// Callback that is called after user confirm request to open app store
    /// </summary>
    /// <param name="res">Confirmation result</param>
    private void InitPricesDialogCallback(GUIDialogBoxResult res)
    {
        if (res == GUIDialogBoxResult.Yes) // Yes
        {
            GUIDialogBox.ShowInfoDialog(GUIDialogBoxType.ConnectingToAppStore);
            InAppPurchase.InitPrices(IAPInitPricesFinished);
        }
        else // No
        {
            if (toolbar != null)
            {
                toolbar.Show();
            }
            if (exitCallback != null)
            {
                exitCallback(false);
            }
        }
    }

    /// <summary>
    /// Callback that appears when initialize prices process complete
    /// </summary>
    /// <param name="id">ID of item whose price initialization was completed</param>
    /// <param name="success">If prices initialize successfully</param>
    private void IAPInitPricesFinished(IAPID id, bool success)
    {
        GUIDialogBox.Hide();
        if (success)
        {
            if (toolbar != null)
            {
                toolbar.Show();
            }
            SwitchPreset(IAP_PRESET);
        }
        else
        {
            GUIDialogBox.ShowConfirmDialog(GUIDialogBoxType.ConnectionFailed, ConnectionFailedConfirm);
        }
    }

    /// <summary>
    /// Callback that appears when user confirm connection failed dialog box
    /// </summary>
    /// <param name="res">Confirmation result</param>
    private void ConnectionFailedConfirm(GUIDialogBoxResult res)
    {
        if (toolbar != null)
        {
            toolbar.Show();
        }
        if (exitCallback != null)
        {
            exitCallback(false);
        }
    }

    /// <summary>
    /// Buy in app purchase item
    /// </summary>
    /// <param name="iapIDString">Parameter from button actionParam</param>
    private void Buy(string iapIDString)
    {
        // Enum.Parse throws on a name that is not an IAPID member.
        IAPID id = (IAPID)System.Enum.Parse(typeof(IAPID), iapIDString);
        if (id == IAPID.None)
        {
            return;
        }
        this.currentIAPID = id;
        InAppPurchase.Buy(currentIAPID, InAppPurchaseCompleted);
    }

    /// <summary>
    /// Callback that is called after purchase process complete
    /// </summary>
    /// <param name="id">Purchased item ID</param>
    /// <param name="success">If purchase process is completed successfully</param>
    private void InAppPurchaseCompleted(IAPID id, bool success)
    {
        if (success)
        {
            // Only a successful purchase credits the profile and refreshes the toolbar.
            GameManager.Data.GetIAPData(id).UpdateProfile();
            GameManager.AudioManager.PlayGUISound("gui_shop_getcash");
            if (toolbar != null)
            {
                toolbar.Update();
            }
        }
    }

    /// <summary>
    /// Tapjoy credit can arrive at any time while the store is open, so the toolbar is refreshed.
    /// </summary>
    private void TapjoyCurrencyUpdated()
    {
        if (toolbar != null)
        {
            toolbar.Update();
        }
    }

    #region Keyboard input listener

    /// <summary>
    /// Processes back key (escape)
    /// </summary>
    public bool KeyPressed(MyKey key, MyKeyFunction keyFunction)
    {
        // Escape is left to the dialog while one is shown.
        if (GUIDialogBox.IsActive || currentPreset == null || currentPreset.MovingItemsInProgress)
        {
            return false;
        }

        if (key == MyKey.Escape)
        {
            if (exitCallback != null)
            {
                exitCallback(false);
            }
            GameManager.AudioManager.PlayGUISound("gui_default_back");
            // Consumed, so the menu beneath (which ignores keys only while the store is open) does
            // not also go back.
            return true;
        }
        return false;
    }

    /// <summary>
    /// Not used
    /// </summary>
    public bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction)
    {
        return false;
    }

    public ListenerPriority Priority
    {
        // High priority lets the store see keys before the menu beneath it.
        get { return ListenerPriority.High; }
    }

    #endregion
}
