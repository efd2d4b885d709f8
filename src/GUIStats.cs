/*
 * Hosts the results screen. The static Show stores the previous and next level names, the stats
 * and the job, then loads the stats level, whose Start reads them back. Start sets up the camera,
 * the scroll (Init, then InitIcons, then particles) and the dialog, and then posts the pack
 * achievement and score. The scroll calls back into ScrollFinished and then ShowStarsFinished, and
 * the load buttons hide the screen and route to a level, possibly through a nag screen first.
 */
using UnityEngine;
using System;

public class GUIStats : GUIPresetManager
{
    private const string STATS_PRESET = "stats";
    private const string STATS_DIALOG_PRESET = "stats_menu";
    private static string prevLevelName = "main_menu";
    private static string nextLevelName = "main_menu";
    /// <summary>
    /// These are static, so they survive the level load that Show starts and keep their values
    /// until the next Show.
    /// </summary>
    private static GameStats stats;
    private static Job currentJob;
    private GUIScriptStatsScroll scroll = new GUIScriptStatsScroll();
    private GUIScriptStatsDialog dialog = new GUIScriptStatsDialog();
    private bool skipped;
    public ParticleSystem particlesPrefab;
    public Vector3 particlesLocalPosition = new Vector3(0, 0, 1);
    /// <summary>
    /// One particle system per star, indexed 0 to 2 by EmitStarsParticles.
    /// </summary>
    public ParticleSystem[] particlesStars = new ParticleSystem[3];
    public int starsEmitCount = 50;
    public Sound soundNoStars = new Sound(AudioGroupID.GUI);
    public Sound soundStar = new Sound(AudioGroupID.GUI);
    public Sound soundLabel = new Sound(AudioGroupID.GUI);
    public Sound soundProgress = new Sound(AudioGroupID.GUI);
    public Range pitchRange = new Range(1.0f, 1.25f);
    /// <summary>
    /// Holds the target level while a nag screen is up, for NagExitCallback to load.
    /// </summary>
    private string afterNagLevelName = string.Empty;

    private void Start()
    {
        // TEST ONLY !!!
        if (currentJob == null)
        {
            currentJob = new Job();
            currentJob.levelName = "test";
            currentJob.type = JobType.TimeTrial;
        }
        if (stats == null)
        {
            stats = new GameStats();
            stats.AddTrickCount(TrickType.Air, 2);
            stats.AddTrickCount(TrickType.FrontFlip, 12);
            stats.AddTrickCount(TrickType.BackFlip, 5);
            stats.AddTrickCount(TrickType.WheelyFront, 4);
            stats.AddTrickCount(TrickType.WheelyBack, 12);
        }

        // CAMERA INITIALIZATION
        GameManager.CameraTarget = transform;
        GameManager.CameraScript.SetMode(CameraMode.StatsDialog, Speed.Fast);
        Load();
        // Order matters: Init sets up the widgets and the level baseline before InitIcons adds the
        // icons and starts their coroutine.
        scroll.Init(this, GetPreset(STATS_PRESET));
		scroll.InitIcons(stats, currentJob, GetPreset("stats_icons"));
        scroll.InitParticles(particlesPrefab, particlesLocalPosition);
        dialog.Init(this, GetPreset(STATS_DIALOG_PRESET));
        dialog.Preset.UpdateTranslates();
        SwitchPreset(STATS_PRESET);
        Achievements.JobFinished(currentJob);
        int jobsPackIndex = GameManager.Data.GetJobsPackIndex(currentJob);
        int jobsPackTotalScore = GameManager.Data.GetJobsPackTotalScore(jobsPackIndex);
        GameCenterUtils.PostScore(jobsPackIndex, jobsPackTotalScore);
    }
    
    private void Skip()
    {
        if (skipped)
        {
            return;
        }
        skipped = true;
        scroll.Skip();
    }
    
    public void ScrollFinished()
    {
        // The star count comes from the job's thresholds applied to the finished gameplay time.
        scroll.ShowStars(currentJob.GetStarsCount(stats.CurrentGameplayTime));
    }
    
    public void ShowStarsFinished()
    {
        ShowPreset(STATS_DIALOG_PRESET);
        dialog.Bounce();
    }
    
    public void EmitStarsParticles(int index)
    {
        particlesStars[index].Emit(starsEmitCount);
    }

    public override void CustomButtonAction(string actionType, string actionParam)
    {
        // Buttons are ignored while items are still moving or a dialog box is open, so a tap
        // during an animation does nothing.
        if ((currentPreset != null && currentPreset.MovingItemsInProgress) || GUIDialogBox.IsActive)
        {
            return;
        }
        // This is checked before actionType, so any action carrying the "skip" param skips.
        if (actionParam == "skip")
        {
            Skip();
        }
        else if (actionType == "load")
        {
            scroll.HideStars();
            dialog.Preset.Hide();
            if (actionParam == "prev_level")
            {
                ShowNagOrLoadLevel(prevLevelName);
            }
            else if (actionParam == "next_level")
            {
                // When going back to level selection, the next job is selected first.
                if (nextLevelName == "menu_select_level")
                {
                    GUISelectJob.SelectNextJob(currentJob);
                }
                ShowNagOrLoadLevel(nextLevelName);
            }
            else if (actionParam == "nitro")
            {
                // Both shop routes select the next job and load the garage level, with the shop
                // told to return to level selection afterwards.
                GUISelectJob.SelectNextJob(currentJob);
                GUIShop.ShowUpgrades("menu_select_level");
                ShowNagOrLoadLevel("menu_garaz");
            }
            else if (actionParam == "garage")
            {
                GUISelectJob.SelectNextJob(currentJob);
                GUIShop.ShowGarage("menu_select_level");
                ShowNagOrLoadLevel("menu_garaz");
            }
        }
    }
    
    private void ShowNagOrLoadLevel(string levelName)
    {
        afterNagLevelName = levelName;
        // If no nag screen is shown, the level loads at once; otherwise NagExitCallback loads it
        // when the nag closes.
        if (!NagManager.Show(STATS_PRESET, NagExitCallback))
        {
            GameManager.LoadLevel(levelName);
        }
    }
    
    private void NagExitCallback()
    {
        GameManager.LoadLevel(afterNagLevelName);
    }
    
    public override void CustomButtonHoldTouch(MyTouch touch, string actionType, string actionParam)
    {
    }
    
    public override void ScrollBoxMove(IGUIScrollBox scrollBox)
    {
    }
    
    public override void OnPresetShow(string presetName)
    {
    }
    
    public static void Show(string prevLevelName, string nextLevelName, GameStats stats, Job currentJob)
    {
        GUIStats.prevLevelName = prevLevelName;
        GUIStats.nextLevelName = nextLevelName;
        GUIStats.stats = stats;
        GUIStats.currentJob = currentJob;
        // The stats level is loaded by the same name as the preset constant.
        GameManager.LoadLevel(STATS_PRESET);
    }
}
