/*
 * Drives the animated results screen after a job: it builds a row of stat icons from the game
 * stats, plays them one by one, pauses for queued level-up dialogs, then reveals stars and summary
 * texts. Init must run first, as it reads the preset's widgets, sets the level baseline and starts
 * an endless coroutine that blinks the level bar while level-ups are queued; InitIcons then fills
 * the icons and starts the icon sequence. The levelsUp list is a shared queue:
 * UpdateExperienceText appends to it, ShowLevelUp shows its head and UnlockInfoCallback removes
 * it. When the icons end, GUIStats.ScrollFinished calls ShowStars, whose coroutine ends in
 * GUIStats.ShowStarsFinished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIScriptStatsScroll : GUIScript
{
    // ***************************** Fields ***************************** //
	public GUIRect rectInitPosition;
	public GUIRect rectTargetPosition;
    private Job currentJob;
    private GameStats stats;
    private IGUIImage iconPrototype;
	private IGUITextField textInfo;
	private IGUITextField textExperienceLeft;
	private IGUITextField textExperienceTotal;
	private IGUITextField textLevelCurrent;
	private IGUITextField textLevelNext;
    private IGUIProgressBar progressLevel;
    private IGUIImage imageProgressLevel;
    private IGUISprite spriteProgressOn;
    private IGUISprite spriteProgressOff;
    private IGUIImage imageStar1;
    private IGUIImage imageStar2;
    private IGUIImage imageStar3;
    private IGUIImage imageStarsBackground;
    private IGUITextField textLevelCompleted0;
    private IGUITextField textLevelCompleted1;
    private IGUITextField textTimeFor3Stars;
    private IGUITextField textTimeAndScore;
    /// <summary>
    /// Icons in the order they were added, which is also the order IconsCoroutine plays them in.
    /// </summary>
    private List<GUIStatsIcon> icons = new List<GUIStatsIcon>();
    private GUIPresetLoader loader;
    private GUIPreset statsIconsPreset;
    private ParticleSystem particles;
    /// <summary>
    /// True while a level-up dialog is open; IconsCoroutine waits frame by frame until
    /// UnlockInfoCallback clears it.
    /// </summary>
    private bool showingLevelUp;
    /// <summary>
    /// Set once by Skip; it stops further icons from starting, but queued level-ups are still shown
    /// afterwards.
    /// </summary>
    private bool skipped;
    /// <summary>
    /// Filled by InitIcons with sprite ids looked up in statsIconsPreset; AddIcon throws
    /// KeyNotFoundException for a type missing here.
    /// </summary>
    private Dictionary<GUIStatsIconType, string> iconsSprites = new Dictionary<GUIStatsIconType, string>();
    /// <summary>
    /// Loaded presets keyed by name, so each unlock atlas is loaded at most once when it loads
    /// successfully.
    /// </summary>
    private Dictionary<string, GUIPreset> unlockIconsPresets = new Dictionary<string, GUIPreset>();
    /// <summary>
    /// Localisation keys per icon type, filled by Init; ShowInfoText throws for a type missing
    /// here.
    /// </summary>
    private Dictionary<GUIStatsIconType, string> infoTexts = new Dictionary<GUIStatsIconType, string>();
    
    // ***************************** Methods ***************************** //
    public override void Init(GUIPresetManager manager, GUIPreset preset)
    {
        base.Init(manager, preset);
        rectInitPosition = preset.GetRect("rect_1");
        rectTargetPosition = preset.GetRect("rect_2");
        iconPrototype = preset.GetImage("stats_icon");
        textInfo = preset.GetTextField("stats_icon_info_title");
        textExperienceLeft = preset.GetTextField("stats_icon_info_score");
        textExperienceTotal = preset.GetTextField("stats_bg_progress");
        textLevelCurrent = preset.GetTextField("stats_level_current");
        textLevelNext = preset.GetTextField("stats_level_next");
        progressLevel = preset.GetProgressBar("stats_bg_progress");
        imageProgressLevel = preset.GetImage("stats_image_progress");
        spriteProgressOn = preset.GetSprite("stats_bg_blink");
        spriteProgressOff = preset.GetSprite("stats_bg_active");
        // Shows the profile's progress as it stands before the icons play.
        progressLevel.Progress = PlayerProfile.Current.ExperienceProgress;
        imageStar1 = preset.GetImage("star_01");
        imageStar2 = preset.GetImage("star_02");
        imageStar3 = preset.GetImage("star_03");
        imageStarsBackground = preset.GetImage("stats_star_bg");
        // The stars and their background start hidden; ShowStars and ShowStarsCoroutine reveal
        // them later.
        imageStar1.GameplayEnabled = false;
        imageStar2.GameplayEnabled = false;
        imageStar3.GameplayEnabled = false;
        imageStarsBackground.GameplayEnabled = false;
        textLevelCompleted0 = preset.GetTextField("stats_icon_info_title0");
        textLevelCompleted1 = preset.GetTextField("stats_icon_info_title1");
        textTimeFor3Stars = preset.GetTextField("stats_icon_info_requiedtime");
        textTimeAndScore = preset.GetTextField("stats_icon_info_score1");
        // Dictionary.Add throws on a duplicate key, so Init must run only once per instance.
        infoTexts.Add(GUIStatsIconType.FinishedTimeTrial, "text_stats_time_trial");
        infoTexts.Add(GUIStatsIconType.FinishedRace, "text_stats_race");
        infoTexts.Add(GUIStatsIconType.FinishedCollect, "text_stats_collect");
        infoTexts.Add(GUIStatsIconType.FinishedTrick, "text_stats_trick");
        infoTexts.Add(GUIStatsIconType.FinishedNoDeath, "text_stats_no_death");
        infoTexts.Add(GUIStatsIconType.CollectedDwarf, "text_stats_collected_dwarf");
        infoTexts.Add(GUIStatsIconType.CollectedChicken, "text_stats_collected_chicken");
        infoTexts.Add(GUIStatsIconType.CollectedScrews, "text_stats_collected_screws");
        infoTexts.Add(GUIStatsIconType.TournamentSnail, "text_stats_tournament_snail");
        infoTexts.Add(GUIStatsIconType.TournamentBird, "text_stats_tournament_bird");
        infoTexts.Add(GUIStatsIconType.TrickAir, "text_stats_trick_air");
        infoTexts.Add(GUIStatsIconType.TrickFrontFlip, "text_stats_trick_front_flip");
        infoTexts.Add(GUIStatsIconType.TrickBackFlip, "text_stats_trick_back_flip");
        infoTexts.Add(GUIStatsIconType.TrickWheelyFront, "text_stats_trick_wheely_front");
        infoTexts.Add(GUIStatsIconType.TrickWheelyBack, "text_stats_trick_wheely_back");
        infoTexts.Add(GUIStatsIconType.TimeLeft, "text_stats_time_left");
        // Baseline for UpdateExperienceText: only a level that differs from this one queues a
        // level-up.
        prevLevel = PlayerProfile.Current.Level;
        // This coroutine loops for as long as the manager runs it, with no stop condition.
        preset.Manager.StartCoroutine(LevelProgressCoroutine());
    }
    
    private GUIPreset GetUnlockIconsPreset(string presetName)
    {
        if (unlockIconsPresets.ContainsKey(presetName))
        {
            return unlockIconsPresets[presetName];
        }
        // A failed load is not cached, so every later call for the same missing preset retries the
        // load and logs again.
        TextAsset textAsset = GUIManager.LoadPresetData(presetName);
        if (textAsset == null)
        {
            Debug.Log("GUIScriptStatsScroll.GetUnlockIconsPreset: can't load data for preset: " + presetName);
            return null;
        }
        // The new preset shares this preset's parent, manager and default resolution type.
        GUIPreset preset = new GUIPreset(this.preset.Parent, this.preset.Manager, presetName, this.preset.DefaultResolutionType);
        GUIPresetLoader loader = new GUIPresetLoader(preset);
        loader.Load(textAsset);
        unlockIconsPresets[presetName] = preset;
        return preset;
    }
    
    private IGUISprite GetUnlockIconSprite(string presetName, string spriteID)
    {
        GUIPreset preset = GetUnlockIconsPreset(presetName);
        if (preset == null)
        {
            Debug.Log("GUIScriptStatsScroll.GetUnlockIconSprite: can't find preset with name: " + presetName);
            return null;
        }
        return preset.GetSprite(spriteID);
    }
    
    private List<IGUISprite> GetUnlockedItemsSprites(UnlockIconDescriptor[] descriptors)
    {
        List<IGUISprite> sprites = new List<IGUISprite>();
        // Sprites that can't be found are logged and skipped, so the result can be shorter than
        // descriptors.
        foreach (UnlockIconDescriptor descriptor in descriptors)
        {
            IGUISprite sprite = GetUnlockIconSprite(descriptor.atlasName, descriptor.spriteID);
            if (sprite == null)
            {
                Debug.Log("GUIScriptStatsScroll.GetUnlockedItemsSprites: can't find sprite on preset: " + descriptor.atlasName + " with id: " + descriptor.spriteID);
                continue;
            }
            sprites.Add(sprite);
        }
        return sprites;
    }
    
    private void AddIcon(GUIStatsIconType iconType, int count, int expFactor)
    {
        // Each clone is named by its index, so the first icon is "stats_0" and the next is
        // "stats_1".
        IGUIImage icon = loader.CreateImage("stats_" + icons.Count, GUIPositionType.Fixed, iconPrototype);
        preset.Add(icon);
        icon.Sprite = statsIconsPreset.GetSprite(iconsSprites[iconType]);
        // count and expFactor go to GUIStatsIcon, whose Experience values ValidateScore later
        // sums.
        GUIStatsIcon script = new GUIStatsIcon(this, iconType, icon, count, expFactor);
        icons.Add(script);
    }

	public void InitIcons(GameStats stats, Job currentJob, GUIPreset statsIconsPreset)
	{
        this.stats = stats;
        this.currentJob = currentJob;
        GameData data = GameManager.Data;
        loader = new GUIPresetLoader(preset);
        this.statsIconsPreset = statsIconsPreset;
        // These Add calls also throw on duplicates, so InitIcons must run only once per instance.
        iconsSprites.Add(GUIStatsIconType.FinishedTimeTrial, "time");
        iconsSprites.Add(GUIStatsIconType.FinishedRace, "1st");
        iconsSprites.Add(GUIStatsIconType.FinishedCollect, "collect");
        iconsSprites.Add(GUIStatsIconType.FinishedTrick, "trick");
        iconsSprites.Add(GUIStatsIconType.FinishedNoDeath, "bomb");
        iconsSprites.Add(GUIStatsIconType.CollectedChicken, "collect_chicken");
        iconsSprites.Add(GUIStatsIconType.CollectedDwarf, "collect_karsnal");
        iconsSprites.Add(GUIStatsIconType.CollectedScrews, "nakretka2");
        iconsSprites.Add(GUIStatsIconType.TournamentSnail, "slimak");
        iconsSprites.Add(GUIStatsIconType.TournamentBird, "bird");
        iconsSprites.Add(GUIStatsIconType.TrickAir, "trick_air");
        iconsSprites.Add(GUIStatsIconType.TrickFrontFlip, "trick_frontflip");
        iconsSprites.Add(GUIStatsIconType.TrickBackFlip, "trick_backflip");
        iconsSprites.Add(GUIStatsIconType.TrickWheelyFront, "trick_wheelyfront");
        iconsSprites.Add(GUIStatsIconType.TrickWheelyBack, "trick_wheelyback");
        iconsSprites.Add(GUIStatsIconType.TimeLeft, "time_left");
        
        // The completion icon appears only when the job's conditions are met; Trick2 shares the
        // Trick icon, and a tournament of any other type adds none.
        if (currentJob.AreConditionsFulfilled(stats))
        {
            switch (currentJob.type)
            {
                case JobType.TimeTrial:
                    AddIcon(GUIStatsIconType.FinishedTimeTrial, 1, data.expLevelCompleted);
                    break;
                case JobType.Race:
                    AddIcon(GUIStatsIconType.FinishedRace, 1, data.expLevelCompleted);
                    break;
                case JobType.Collect:
                    AddIcon(GUIStatsIconType.FinishedCollect, 1, data.expLevelCompleted);
                    break;
                case JobType.Trick:
                    AddIcon(GUIStatsIconType.FinishedTrick, 1, data.expLevelCompleted);
                    break;
                case JobType.Trick2:
                    AddIcon(GUIStatsIconType.FinishedTrick, 1, data.expLevelCompleted);
                    break;
                case JobType.NoDeath:
                    AddIcon(GUIStatsIconType.FinishedNoDeath, 1, data.expLevelCompleted);
                    break;
                case JobType.Torunament:
                    if (currentJob.tournamentType == TournamentType.Bird)
                    {
                        AddIcon(GUIStatsIconType.TournamentBird, 1, data.expLevelCompleted);
                    }
                    else if (currentJob.tournamentType == TournamentType.Snail)
                    {
                        AddIcon(GUIStatsIconType.TournamentSnail, 1, data.expLevelCompleted);
                    }
                    break;
            }
        }

        // The collect icons appear whether or not the job succeeded, carrying the collected count,
        // which can be zero.
        if (currentJob.type == JobType.Collect)
        {
            if (currentJob.collectableType == CollectableType.Dwarf)
            {
                AddIcon(GUIStatsIconType.CollectedDwarf, stats.Collectables, data.expCollectables);
            }
            else if (currentJob.collectableType == CollectableType.Chicken)
            {
                AddIcon(GUIStatsIconType.CollectedChicken, stats.Collectables, data.expCollectables);
            }
        }

        // The screw and trick icons each appear only when their count is above zero.
        if (stats.Screws > 0)
        {
            AddIcon(GUIStatsIconType.CollectedScrews, stats.Screws, data.expScrews);
        }

        if (stats.GetTricksCount(TrickType.Air) > 0)
        {
            AddIcon(GUIStatsIconType.TrickAir, stats.GetTricksCount(TrickType.Air), data.expTricks);
        }

        if (stats.GetTricksCount(TrickType.FrontFlip) > 0)
        {
            AddIcon(GUIStatsIconType.TrickFrontFlip, stats.GetTricksCount(TrickType.FrontFlip), data.expTricks);
        }

        if (stats.GetTricksCount(TrickType.BackFlip) > 0)
        {
            AddIcon(GUIStatsIconType.TrickBackFlip, stats.GetTricksCount(TrickType.BackFlip), data.expTricks);
        }

        if (stats.GetTricksCount(TrickType.WheelyFront) > 0)
        {
            AddIcon(GUIStatsIconType.TrickWheelyFront, stats.GetTricksCount(TrickType.WheelyFront), data.expTricks);
        }

        if (stats.GetTricksCount(TrickType.WheelyBack) > 0)
        {
            AddIcon(GUIStatsIconType.TrickWheelyBack, stats.GetTricksCount(TrickType.WheelyBack), data.expTricks);
        }
        // Every job except a race gets a TimeLeft icon; finishing at 45 with Time2Stars at 60
        // gives count 15, while finishing at or after 60 gives count 1.
        if (currentJob.type != JobType.Race)
        {
            if (stats.CurrentGameplayTime < currentJob.Time2Stars)
            {
                AddIcon(GUIStatsIconType.TimeLeft, currentJob.Time2Stars - stats.CurrentGameplayTime, data.expTimeLeft);
            }
            else
            {
                AddIcon(GUIStatsIconType.TimeLeft, 1, data.expTimeLeft);
            }
        }
        // All icons are added before this coroutine starts, because it walks the list by index.
        preset.Manager.StartCoroutine(IconsCoroutine());
        // A mismatch is only logged; the icons and the score stay as they are.
        ValidateScore(stats.Score);
	}

    private IEnumerator IconsCoroutine()
    {
        // Gives the screen one second before the first icon plays.
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < icons.Count && !skipped; i++)
        {
            GameManager.AudioManager.PlayGUISound("stats_showItem");
            GUIStatsIcon icon = icons[i];
            preset.Manager.StartCoroutine(icon.IconScrollCoroutine());
            yield return new WaitForSeconds(GUIStatsIcon.IconDuration);
            // Level-ups queued while this icon played are shown one dialog at a time before the
            // next icon starts.
            while (levelsUp.Count > 0)
            {
                ShowLevelUp();
                while (showingLevelUp)
                {
                    yield return null;
                }
            }
        }
        // Shows the level-ups queued by the last icon, and any left after a skip ended the loop
        // early.
        while (levelsUp.Count > 0)
        {
            ShowLevelUp();
            while (showingLevelUp)
            {
                yield return null;
            }
        }
        // The cast assumes the manager is a GUIStats; the star sequence continues from there.
        GUIStats guiStats = preset.Manager as GUIStats;
        guiStats.ScrollFinished();
        yield return null;
    }
    
    private void ValidateScore(int score)
    {
        int exp = 0;
        foreach (GUIStatsIcon icon in icons)
        {
            exp += icon.Experience;
        }
        if (exp != score)
        {
            Debug.Log("ValidateScore failed: score = " + score + " experience = " + exp);
        }
    }
    
    /// <summary>
    /// Replaced by the current level in Init.
    /// </summary>
    private int prevLevel = -1;
    private List<LevelUp> levelsUp = new List<LevelUp>();
    private IEnumerator LevelProgressCoroutine()
    {
        bool progressOn = true;
        bool wasLevelUp = false;
        int blinkCount = 0;
        while (true)
        {
            // Blinks for at most 8 ticks of 0.08 s, about 0.64 s, per batch. blinkCount resets
            // only once the queue is empty, so a queue still waiting on its dialogs doesn't blink
            // again.
            bool levelUp = levelsUp.Count > 0 && blinkCount < 8;
            // Entering a blink swaps the progress bar for the blinking image, and leaving it swaps
            // them back.
            if (levelUp && !wasLevelUp)
            {
                wasLevelUp = true;
                progressLevel.Enabled = false;
                imageProgressLevel.Enabled = true;
                progressOn = true;
            }
            else if (!levelUp && wasLevelUp)
            {
                wasLevelUp = false;
                progressLevel.Enabled = true;
                imageProgressLevel.Enabled = false;
            }
            if (levelUp)
            {
                imageProgressLevel.Sprite = progressOn ? spriteProgressOn : spriteProgressOff;
                progressOn = !progressOn;
                blinkCount++;
            }
            if (levelsUp.Count == 0)
            {
                blinkCount = 0;
            }
            yield return new WaitForSeconds(0.08f);
        }
    }
    
    private void ShowLevelUp()
    {
        if (levelsUp.Count > 0)
        {
            showingLevelUp = true;
            // The head entry stays in the queue until UnlockInfoCallback removes it when the
            // dialog closes.
            List<IGUISprite> sprites = GetUnlockedItemsSprites(levelsUp[0].unlockedItems);
            GUILevelUp.Show(UnlockInfoCallback, levelsUp[0].level, sprites, levelsUp[0].levelReward.coins, levelsUp[0].levelReward.screws);
            // Moves the next button away while the dialog is up.
            preset.ResetMovingItem("stats_bt_next", false);
        }
        else
        {
            // With an empty queue, this only clears the flag so that waiting loops can continue.
            showingLevelUp = false;
        }
    }
    
    private void UnlockInfoCallback()
    {
        // Removes the entry that ShowLevelUp displayed.
        levelsUp.RemoveAt(0);
        // The next button comes back only after the last queued level-up, and not after a skip.
        if (!skipped && levelsUp.Count == 0)
        {
            preset.Enable("stats_bt_next", true);
            preset.ResetMovingItem("stats_bt_next", true);
        }
        showingLevelUp = false;
    }

    public void Skip()
    {
        if (skipped)
        {
            return;
        }
        // Repeated calls return early, so each icon is skipped at most once.
        skipped = true;
        foreach (GUIStatsIcon icon in icons)
        {
            icon.Skip();
        }
    }

    public void InitParticles(ParticleSystem particlesPrefab, Vector3 particlesLocalPosition)
    {
        if (particlesPrefab != null)
        {
            // Parented to the GUI camera, so the local position is measured from that camera.
            particles = Object.Instantiate(particlesPrefab) as ParticleSystem;
            particles.transform.parent = GameManager.GUIManager.guiCamera.transform;
            particles.transform.localRotation = Quaternion.identity;
            particles.transform.localPosition = particlesLocalPosition;
        }
    }

    public void EmitParticles()
    {
        if (particles != null)
        {
            // Emits one particle per call; without a prefab this does nothing.
            particles.Emit(1);
        }
    }

    public void ShowExperienceText(bool show)
    {
        textExperienceLeft.GameplayEnabled = show;
    }

    public void UpdateExperienceText(int experienceLeft)
    {
        textExperienceLeft.Text = experienceLeft.ToString() + " XP";
        textExperienceTotal.Text = PlayerProfile.Current.Experience.ToString() + " XP";
        PlayerProfile profile = PlayerProfile.Current;
        textLevelCurrent.Text = profile.Level.ToString();
        textLevelNext.Text = (profile.Level + 1).ToString();
        // Queues one entry per observed change: going from level 4 to 5 queues LevelUp(5), and a
        // jump from 4 to 6 between two calls queues only LevelUp(6).
        if (profile.Level != prevLevel)
        {
            levelsUp.Add(new LevelUp(profile.Level));
            prevLevel = profile.Level;
        }
        progressLevel.Progress = profile.ExperienceProgress;
    }

    public void ShowInfoText(bool show, GUIStatsIconType iconType, int count)
    {
        if (show)
        {
            // Replaces <COUNT> with count; when hidden, the text keeps its last value.
            textInfo.Text = Multilanguage.Get(infoTexts[iconType]).Replace("<COUNT>", count.ToString());
        }
        textInfo.GameplayEnabled = show;
    }
    
    public void ShowStars(int starsCount)
    {
        // Stops the other moving items, then slides the stars background in from above.
        preset.ResetMovingItems(false);
        preset.AddMovingItem(imageStarsBackground, GUIMovingItem.InitialPosition.Up, true);
        imageStarsBackground.GameplayEnabled = true;
        preset.ResetMovingItem(imageStarsBackground.ID, true);
        preset.Manager.StartCoroutine(ShowStarsCoroutine(starsCount));
    }
    
    public void HideStars()
    {
        // Slides each of the three stars out downwards.
        preset.AddMovingItem(imageStar1, GUIMovingItem.InitialPosition.Down, false);
        preset.AddMovingItem(imageStar2, GUIMovingItem.InitialPosition.Down, false);
        preset.AddMovingItem(imageStar3, GUIMovingItem.InitialPosition.Down, false);
        preset.ResetMovingItem(imageStar1.ID, false);
        preset.ResetMovingItem(imageStar2.ID, false);
        preset.ResetMovingItem(imageStar3.ID, false);
    }
    
    private IEnumerator ShowStarsCoroutine(int starsCount)
    {
        // The cast assumes the manager is a GUIStats, which supplies the sounds and particles used
        // here.
        GUIStats guiStats = manager as GUIStats;
        yield return new WaitForSeconds(0.5f);
        // Each reveal step waits 0.5 s. With 2 stars the order is star one, star two, the
        // three-star time, the completed label and the stars label, taking 3 s including the first
        // wait, and then the time and score text.
        if (starsCount == 0)
        {
            guiStats.soundNoStars.Play();
        }
        if (starsCount > 0)
        {
            imageStar1.FullyEnabled = true;
            guiStats.EmitStarsParticles(0);
            guiStats.soundStar.Play();
            yield return new WaitForSeconds(0.5f);
        }
        if (starsCount > 1)
        {
            imageStar2.FullyEnabled = true;
            guiStats.EmitStarsParticles(1);
            guiStats.soundStar.Play();
            guiStats.soundStar.Pitch = 1.1f;
            yield return new WaitForSeconds(0.5f);
        }
        if (starsCount > 2)
        {
            imageStar3.FullyEnabled = true;
            guiStats.EmitStarsParticles(2);
            guiStats.soundStar.Play();
            guiStats.soundStar.Pitch = 1.2f;
            yield return new WaitForSeconds(0.5f);
        }
        // The time needed for three stars is shown only when fewer than three stars were earned.
        if (starsCount < 3)
        {
            textTimeFor3Stars.Text = Multilanguage.Get("stats_time_for_3_stars").Replace("<TIME>", GameStats.TimeString(currentJob.Time3Stars));
            guiStats.soundLabel.Play();
            guiStats.soundLabel.Pitch = 0.9f;
            yield return new WaitForSeconds(0.5f);
        }
        textLevelCompleted0.Text = Multilanguage.Get(currentJob.levelName) + " " + Multilanguage.Get("text_completed");
        guiStats.soundLabel.Play();
        guiStats.soundLabel.Pitch = 1.0f;
        yield return new WaitForSeconds(0.5f);
        // The key is built from the count, so 2 stars reads "text_stars_2".
        textLevelCompleted1.Text = Multilanguage.Get("text_stars_" + starsCount);
        guiStats.soundLabel.Play();
        guiStats.soundLabel.Pitch = 1.1f;
        yield return new WaitForSeconds(0.5f);
        textTimeAndScore.Text = Multilanguage.Get("stats_time_and_score").Replace("<TIME>", GameStats.TimeString(stats.CurrentGameplayTime)).Replace("<SCORE>",  stats.Score.ToString());
        guiStats.soundLabel.Play();
        guiStats.soundLabel.Pitch = 1.2f;
        // Hands control back to GUIStats, which shows the dialog.
        guiStats.ShowStarsFinished();
        yield return null;
    }
}
