using UnityEngine;

/// <summary>
/// Manager of job selection GUI
/// </summary>
public class GUISelectJob : GUIPresetManager, IKeyListener
{
    /// <summary>
    /// Top toolbar preset name
    /// </summary>
    private const string SHOP_TOOLBAR_PRESET = "shop_toolbar";
    /// <summary>
    /// Stage buttons preset name
    /// </summary>
    private const string LEVEL_ICONS_PRESET = "stage_buttons";
    /// <summary>
    /// Preset with packs list
    /// </summary>
    private const string SELECT_PACK_PRESET = "main_menu_pack";
    /// <summary>
    /// Preset with jobs list
    /// </summary>
    private const string SELECT_JOB_PRESET = "main_menu_stages";

    private GUIScriptShopToolbar toolbar = new GUIScriptShopToolbar();

    private GUIScriptSelectPack selectPack = new GUIScriptSelectPack();

    private GUIScriptSelectJob selectJob = new GUIScriptSelectJob();

    /// <summary>
    /// Static variable that stores user selected jobs pack index
    /// to save it while changing garages
    /// </summary>
    public static int selectedJobsPackIndex = -1;
    /// <summary>
    /// Static variable that stores user selected job index
    /// to save it while changing garages
    /// </summary>
    public static int selectedJobIndex = -1;

    /// <summary>
    /// Start called when script instance is being loaded
    /// </summary>
    private void Start()
    {
        GameManager.CameraTarget = transform;
        GameManager.CameraScript.SetMode(CameraMode.MenuAncle, Speed.Fast);
        Load();
        toolbar.Init(this, GetPreset(SHOP_TOOLBAR_PRESET));
        selectPack.Init(this, GetPreset(SELECT_PACK_PRESET));
        selectJob.Init(this, GetPreset(SELECT_JOB_PRESET));

        selectPack.InitPacks();
        selectPack.selectPackCallback += SelectJobsPack;

        if (selectedJobsPackIndex != -1)
        {
            if (selectedJobIndex != -1)
            {
                // The pack list goes into history first so Back from the jobs list returns to it.
                presetsHistory.Add(SELECT_PACK_PRESET);
                SwitchToSelectJobPreset();
            }
            else
            {
                SwitchPreset(SELECT_PACK_PRESET);
                // Clearing the index here means a later plain return to this menu starts at the
                // scroll origin.
                selectedJobsPackIndex = -1;
            }
        }
        else
        {
            SwitchPreset(SELECT_PACK_PRESET);
        }
    }

    /// <summary>
    /// Switches to the jobs list for the current pack
    /// </summary>
    private void SwitchToSelectJobPreset()
    {
        // The rate dialog takes over the screen; its callback opens the jobs list afterwards.
        if (RateGame.ShowRateGame)
        {
            toolbar.Hide();
            if (currentPreset != null)
            {
                currentPreset.Hide();
            }
            GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.RateGame, RateGameDialogCallback);
        }
        else
        {
            SwitchPreset(SELECT_JOB_PRESET);
            // The jobs preset reads this index when shown, so it is reset only after the switch.
            selectedJobsPackIndex = -1;
        }
    }

    /// <summary>
    /// Deselect current jobs pack and job
    /// </summary>
    public static void SelectNone()
    {
        selectedJobsPackIndex = -1;
        selectedJobIndex = -1;
    }

    /// <summary>
    /// Select the job specified
    /// </summary>
    public static void SelectCurrentJob(Job job)
    {
        // Both indexes are reset first so every early return leaves "nothing selected".
        selectedJobsPackIndex = -1;
        selectedJobIndex = -1;
        if (job == null) return;
        selectedJobsPackIndex = GameManager.Data.GetJobsPackIndex(job);
        if (selectedJobsPackIndex == -1) return;
        selectedJobIndex = GameManager.Data.GetJobsPack(selectedJobsPackIndex).GetJobIndex(job);
    }

    /// <summary>
    /// Select the job that goes after specified
    /// </summary>
    public static void SelectNextJob(Job job)
    {
        selectedJobsPackIndex = -1;
        selectedJobIndex = -1;
        if (job == null) return;
        selectedJobsPackIndex = GameManager.Data.GetJobsPackIndex(job);
        if (selectedJobsPackIndex == -1) return;
        JobsPack selectedJobsPack = GameManager.Data.GetJobsPack(selectedJobsPackIndex);
        // After the last job of a pack, moves to the next pack with no job chosen; on the last
        // pack, stays on its last job.
        if (selectedJobsPack.LastJob.ID == job.ID)
        {
            if (selectedJobsPackIndex < GameManager.Data.jobsPacks.Length - 1)
            {
                selectedJobsPackIndex++;
                selectedJobIndex = -1;
            }
            else
            {
                selectedJobIndex = selectedJobsPack.GetJobIndex(job);
            }
        }
        else
        {
            // The index may point one past the job just played; it is only valid because that job
            // is not the pack's last.
            selectedJobIndex = selectedJobsPack.GetJobIndex(job) + 1;
        }
    }

    /// <summary>
    /// Procceses back button event (Escape key)
    /// </summary>
    private void GoBack()
    {
        // checking if on IAP preset
        if (GUIIAPShop.IsActive)
        {
            // Back while the store is open closes only the store and shows the menu beneath it.
            GUIIAPShop.Hide();
            currentPreset.Show();
        }
        else
        {
            if (presetsHistory.Count == 0)
            {
                Quit();
            }
            else
            {
                // If no earlier preset can be restored, Back leaves to the main menu.
                if (!SwitchToPreviousPreset())
                {
                    Quit();
                }
            }
        }
    }

    /// <summary>
    /// Quits to main menu
    /// </summary>
    private void Quit()
    {
        currentPreset.Hide();
        toolbar.Hide();
        GameManager.LoadLevel("main_menu");
    }

    /// <summary>
    /// Starts main gameplay with current job
    /// </summary>
    void StartSelectedJob()
    {
        // The on-screen job index is mapped to the pack-wide job index before it is stored.
        PlayerProfile.Current.Jobs.CurrentJobIndex = selectJob.GetRealJobIndex(selectJob.SelectedJobIndex);
        PlayerProfile.Current.Save();
        Job job = PlayerProfile.Current.Jobs.CurrentJob;
        // Lets the menu audio be destroyed when the gameplay level loads.
        GameManager.AudioManager.forceDestroyOnLoad = true;
        GameManager.LoadLevel(job.levelName);
    }

    /// <summary>
    /// Callback that called when dialog box with information about nitro closes
    /// </summary>
    private void NitroInfoDialogCallback(GUIDialogBoxResult res)
    {
        StartSelectedJob();
    }
    private void OutOfNitroDialogCallback(GUIDialogBoxResult res)
    {
        if (res == GUIDialogBoxResult.Yes) // Shop
		{
			// Pack and job are saved so the menu reopens on the same job after the garage.
			selectedJobsPackIndex = selectJob.SelectedPackIndex;
			selectedJobIndex = selectJob.SelectedJobIndex;
			GUIShop.ShowUpgrades("menu_select_level");
            GameManager.LoadLevel("menu_garaz");
        }
        else
        {
            StartSelectedJob();
        }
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
        // Button presses are ignored while items animate or a dialog is open.
        if ((currentPreset != null && currentPreset.MovingItemsInProgress) || GUIDialogBox.IsActive)
        {
            return;
        }

        if (actionParam == "back")
        {
            GoBack();
        }
        else if (actionType == "open" && actionParam == "iap")
        {
            if (!GUIIAPShop.IsActive)
            {
                if (currentPreset.Name == SELECT_JOB_PRESET)
                {
                    // Remembers the pack so the jobs list can be rebuilt after the store closes.
                    selectedJobsPackIndex = selectJob.SelectedPackIndex;
                }
                OpenInAppPurchasesCallback(true);
            }
        }
        else if (actionType == "select")
        {
            if (actionParam == "job") // start
            {
                toolbar.Hide();
                currentPreset.Hide();

                // The nitro info is shown once per profile; the out-of-nitro prompt only comes
                // when it was already shown.
                if (PlayerProfile.Current.CanUseNitro &&
                    !PlayerProfile.Current.GetFlag(ProfileFlags.NitroInfoShown))
                {
                    PlayerProfile.Current.SetFlag(ProfileFlags.NitroInfoShown, true);
                    GUIDialogBox.ShowConfirmDialog(GUIDialogBoxType.NitroInfo, NitroInfoDialogCallback);
                }
                else if (PlayerProfile.Current.CanUseNitro && PlayerProfile.Current.CarSetup.OutOfNitro)
                {
                    GUIDialogBox.ShowDecisionDialog(GUIDialogBoxType.OutOfNitro, OutOfNitroDialogCallback);
                }
                else
                {
                    StartSelectedJob();
                }

            }
            else if (actionParam == "garage")
            {
                selectedJobsPackIndex = selectJob.SelectedPackIndex;
                selectedJobIndex = selectJob.SelectedJobIndex;
                GUIShop.ShowMain(Application.loadedLevelName);
                GameManager.LoadLevel("menu_garaz");
            }
        }
    }

    /// <summary>
    /// Callback that call on taping buy in app purchase button
    /// </summary>
    private void OpenInAppPurchasesCallback(bool ok)
    {
        if (ok)
        {
            currentPreset.Hide();
            GUIIAPShop.Show(toolbar, InAppPurchasesFinished);
        }
        else
        {
            toolbar.Show();
            currentPreset.Show();
        }
    }

    /// <summary>
    /// Called when in app purchases script windows hide, called from IAP script
    /// </summary>
    private void InAppPurchasesFinished(bool success)
    {
        currentPreset.Show();
        GUIIAPShop.Hide();
    }

    /// <summary>
    /// Processes press and hold buttons
    /// </summary>
    public override void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam)
    {

    }

    public override void ScrollBoxMove(IGUIScrollBox scrollBox)
    {
    }

    /// <summary>
    /// Processes any preset showing
    /// </summary>
    public override void OnPresetShow(string presetName)
    {
        if (presetName == SELECT_PACK_PRESET)
        {
            selectPack.Update();
        }
        else if(presetName == SELECT_JOB_PRESET)
        {
            selectJob.InitJobs(selectedJobsPackIndex, GetPreset(LEVEL_ICONS_PRESET));
            // InitJobs consumes the pack index, which is then cleared.
            selectedJobsPackIndex = -1;
        }
        GameAnalytics.MenuVisit(presetName);
    }

    /// <summary>
    /// <see cref="SelectPackCallback"/>
    /// </summary>
    /// <param name="index">Selected jobs pack index</param>
    private void SelectJobsPack(int index)
    {
        selectedJobsPackIndex = index;
        SwitchToSelectJobPreset();
    }

    /// <summary>
    /// Rate the game dialog callback
    /// </summary>
    private void RateGameDialogCallback(GUIDialogBoxResult res)
    {
        if (res == GUIDialogBoxResult.Yes) // Rate now
        {
            RateGame.RateNow(true);
        }
        else // Remind later
        {
            RateGame.RateLater();
        }
        toolbar.Show();
        SwitchPreset(SELECT_JOB_PRESET);
        selectedJobsPackIndex = -1;
    }

    /// <summary>
    /// Escape is ignored while the store or a dialog has control, so their own handlers take it.
    /// </summary>
    public bool KeyPressed(MyKey key, MyKeyFunction keyFunction)
    {
        if (currentPreset == null || currentPreset.MovingItemsInProgress ||
            GUIIAPShop.IsActive || GUIDialogBox.IsActive)
        {
            return false;
        }

        if (key == MyKey.Escape)
        {
            GoBack();
            GameManager.AudioManager.PlayGUISound("gui_default_back");
            return true;
        }
        return false;
    }

    public bool KeyHold(MyKey key, bool isOn, MyKeyFunction keyFunction)
    {
        return false;
    }

    public ListenerPriority Priority
    {
        get { return ListenerPriority.Normal; }
    }
}
