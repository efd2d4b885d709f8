/*
 * Builds the level list for one jobs pack as a vertical scroll box, one row per job.
 * GUIScriptSelectJob.InitJobs loads the pack, works out which jobs are unlocked, creates each
 * SelectJobItem through the prototype and scrolls to the selected row. Each row shows the level
 * icon, a job type icon and a star or lock badge, and a tap on its icon selects that row. The
 * selected row is kept per pack index in a dictionary, and that entry is created during InitJobs,
 * so InitJobs must run before SelectedJobIndex is read. The info panel then shows the selected
 * job's best time and star times.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SelectJobItemPrototype : GUIScrolledItemPrototype
{
	/// <summary>
	/// Base ids of the four template items cloned for each row; SelectJobItem.Init finds each clone
	/// by this id with the row index appended.
	/// </summary>
	public const string ID_IMAGE_ICON = "mm_stage_stage_bg";
	public const string ID_IMAGE_SELECTED = "mm_stage_stageselect";
	public const string ID_IMAGE_JOB_TYPE = "mm_stage_stage_job";
	public const string ID_IMAGE_STARS = "mm_stage_stage_star";
	
	public SelectJobItemPrototype(GUIPreset preset) : 
		base(GUIScrollBoxType.Vertical, preset, 
			"rect_select_level_bg", 
			new string[] { ID_IMAGE_ICON,
				ID_IMAGE_SELECTED,
				ID_IMAGE_JOB_TYPE,
				ID_IMAGE_STARS } )
	{
	}
	
	/// <summary>
	/// Rows stack vertically from the template's y position, with no horizontal offset between
	/// rows.
	/// </summary>
	protected override void UpdateInitPositionAndOffset()
	{
		initPosition.y = initRect.y;
		offset.x = 0;
	}
	
	protected override GUIScrolledItem CreateNewItem()
	{
		return new SelectJobItem(initRect);
	}
}

public class SelectJobItem : GUIScrolledItem
{
	public IGUIImage imageIcon;
	
	IGUIImage imageSelected;
	IGUIImage imageJobType;
	IGUIImage imageStars;
	
	Job job;
	
	public SelectJobItem(GUIRect initRect) : base(initRect)
	{
	}
	
	/// <summary>
	/// InitJobs calls this after the row has been created by the prototype and added to the scroll
	/// box; it reads the row's items by id plus index and registers the icon's tap callback.
	/// </summary>
	public void Init(GUIScriptSelectJob parent, int index, Job job, GUIPreset levelIconsPreset)
	{
		base.Init(parent, index);
		this.job = job;
		imageIcon = items[SelectJobItemPrototype.ID_IMAGE_ICON + index] as IGUIImage;
		imageSelected = items[SelectJobItemPrototype.ID_IMAGE_SELECTED + index] as IGUIImage;
		imageJobType = items[SelectJobItemPrototype.ID_IMAGE_JOB_TYPE + index] as IGUIImage;
		imageStars = items[SelectJobItemPrototype.ID_IMAGE_STARS + index] as IGUIImage;
		
		// The level icon is looked up by the job's level name in a separate icons preset and
		// cloned under a per-row name.
		imageIcon.Sprite = levelIconsPreset.GetSprite(job.levelName).Clone("icon_job_" + index);
		scrollBox.AddButtonCallback(imageIcon, new GUIButtonCallback(IconPushed));
		Update();
	}
	
	/// <summary>
	/// Reads the parent's shared sprites and unlock list, so it must only run after the parent's
	/// Init and InitUnlockedJobs.
	/// </summary>
	public void Update()
	{
		imageIcon.FullyEnabled = true;
		
		UpdateSelected();
		
		IGUISprite spriteJobType = null;
		GUIScriptSelectJob parentScript = parent as GUIScriptSelectJob;
		
		switch(job.type)
		{
		case JobType.TimeTrial: spriteJobType = parentScript.spriteTimeTrial; break;
		case JobType.Race: spriteJobType = parentScript.spriteRace; break;
		// Collect jobs choose their icon by collectable type; an unknown collectable type leaves
		// no icon.
		case JobType.Collect:
		{
			switch(job.collectableType)
			{
			case CollectableType.Chicken: spriteJobType = parentScript.spriteCollectBird; break;
			case CollectableType.Dwarf: spriteJobType = parentScript.spriteCollectDwarf; break;
			case CollectableType.Can: spriteJobType = parentScript.spriteCollectCan; break;
			default:
				Debug.Log("SelectJobItem.Update: unknown collectable type: " + job.collectableType);
				break;
			}
		}
			break;
		case JobType.Trick: spriteJobType = parentScript.spriteTrick; break;
		case JobType.Trick2: spriteJobType = parentScript.spriteTrick; break;
		case JobType.NoDeath: spriteJobType = parentScript.spriteNoDeath; break;
			
		default:
			Debug.Log("SelectJobItem.Update: unknown job type: " + job.type);
			break;
		}
		
		// When no type sprite matched, the type image is hidden instead of being given a sprite.
		if(spriteJobType != null)
			imageJobType.Sprite = spriteJobType.Clone("icon_job_type" + index);
		imageJobType.FullyEnabled = spriteJobType != null;
		
		IGUISprite spriteStars = null;
		// A locked job shows the lock, an unlocked but unfinished job shows zero stars, and a
		// finished job is ranked by best time. Example with Time3Stars 60 and Time2Stars 90: best
		// time 60 gives three stars, 75 or 90 gives two, 91 gives one.
		if(!parentScript.IsJobUnlocked(job))
		{
			spriteStars = parentScript.spriteJobLocked;
		}
		else
		{
			JobInfo info = PlayerProfile.Current.Jobs.GetJobInfo(job);
			if(!info.IsFinished)
			{
				spriteStars = parentScript.spriteStars0;
			}
			else
			{
				// Lower times are better; a time equal to a threshold earns that rating.
				if(info.BestTime <= job.Time3Stars)
					spriteStars = parentScript.spriteStars3;
				else if(info.BestTime <= job.Time2Stars)
					spriteStars = parentScript.spriteStars2;
				else
					spriteStars = parentScript.spriteStar1;
			}
		}
		
		if(spriteStars != null)
			imageStars.Sprite = spriteStars.Clone("icon_job_stars" + index);
		imageStars.FullyEnabled = spriteStars != null;
	}
	
	/// <summary>
	/// Shows the marker only on the row whose index equals the parent's selected index for the
	/// current pack.
	/// </summary>
	public void UpdateSelected()
	{
		GUIScriptSelectJob parentScript = parent as GUIScriptSelectJob;
		imageSelected.FullyEnabled = parentScript.SelectedJobIndex == index;
	}
	
	/// <summary>
	/// A locked job is still selected, so the info panel shows its locked text; only the sound
	/// differs from an unlocked tap.
	/// </summary>
	private void IconPushed(GUIButton sender, MyTouch touch)
	{
		GUIScriptSelectJob parentScript = parent as GUIScriptSelectJob;
		parentScript.SelectJob(index);
		
		if(parentScript.IsJobUnlocked(job))
			GameManager.AudioManager.PlayGUISound("gui_default_click");
		else
			GameManager.AudioManager.PlayGUISound("gui_no");
	}
	
	public Job Job
	{
		get { return job; }
	}
}

/// <summary>
/// Shows one pack at a time. items, unlockedJobs and the scroll box are rebuilt on each InitJobs
/// call, while selectedJobs keeps the chosen row for each pack index across calls.
/// </summary>
public class GUIScriptSelectJob : GUIScript
{
	SelectJobItemPrototype	itemPrototype;
	IGUIScrollBox scrollBox;
	JobsPack	currentJobsPack;
	/// <summary>
	/// Stays -1 until InitJobs runs, and is the key into selectedJobs.
	/// </summary>
	int			currentJobsPackIndex = -1;
	GUIScrollLocker scrollLocker;
	List<SelectJobItem>	items = new List<SelectJobItem>();
	List<Job>	unlockedJobs = new List<Job>();
	/// <summary>
	/// Pack index to selected row index, so returning to a pack restores its earlier selection.
	/// </summary>
	Dictionary<int, int>	selectedJobs = new Dictionary<int, int>();
	
	IGUITextField	textLevelName;
	IGUITextField	textFastestTimeInfo;
	IGUITextField	textFastestTime;
	IGUITextField	textTimeStar1;
	IGUITextField	textTimeStars2;
	IGUITextField	textTimeStars3;
	
	IGUIImage	imageButtonPlay;
	GUIBouncingItem	bouncingButtonPlay;
	
	/// <summary>
	/// Public so each SelectJobItem can read these sprites from its parent while building its
	/// badges and type icon.
	/// </summary>
	public IGUISprite spriteStars0;
	public IGUISprite spriteStar1;
	public IGUISprite spriteStars2;
	public IGUISprite spriteStars3;
	public IGUISprite spriteJobLocked;
	
	public IGUISprite spriteRace;
	public IGUISprite spriteTimeTrial;
	public IGUISprite spriteCollectBird;
	public IGUISprite spriteCollectCan;
	public IGUISprite spriteCollectDwarf;
	public IGUISprite spriteTrick;
	public IGUISprite spriteNoDeath;
	
	public override void Init(GUIPresetManager manager, GUIPreset preset)
	{
		base.Init(manager, preset);
		preset.UpdateTranslates();
		
		itemPrototype = new SelectJobItemPrototype(preset);
		
		textLevelName = preset.GetTextField("mm_stage_StageName");
		textFastestTimeInfo = preset.GetTextField("mm_stage_fastestTimeInfo");
		textFastestTime = preset.GetTextField("mm_stage_fastestTime");
		textTimeStar1 = preset.GetTextField("mm_stage_getStarInfo1");
		textTimeStars2 = preset.GetTextField("mm_stage_getStarInfo2");
		textTimeStars3 = preset.GetTextField("mm_stage_getStarInfo3");
		
		imageButtonPlay = preset.GetImage("mm_stage_play");
		
		spriteStars0 = preset.GetSprite("mm_stage_bt_star0");
		spriteStar1 = preset.GetSprite("mm_stage_bt_star1");
		spriteStars2 = preset.GetSprite("mm_stage_bt_star2");
		spriteStars3 = preset.GetSprite("mm_stage_bt_star3");
		
		spriteJobLocked = preset.GetSprite("mm_stage_lock");
		
		spriteRace = preset.GetSprite("mm_stage_jicon_race");
		spriteTimeTrial = preset.GetSprite("mm_stage_jicon_timetrial");
		spriteCollectBird = preset.GetSprite("mm_stage_jicon_collect_bird");
		spriteCollectCan = preset.GetSprite("mm_stage_jicon_collect_can");
		spriteCollectDwarf = preset.GetSprite("mm_stage_jicon_collect_midget");
		spriteTrick = preset.GetSprite("mm_stage_jicon_trick");
		spriteNoDeath = preset.GetSprite("mm_stage_jicon_bomb");
		
		scrollBox = preset.GetScrollBox("rect_select_level_bg");
		
		// The locker observes the scroll box and is given each row icon in InitJobs.
		scrollLocker = new GUIScrollLocker(preset, scrollBox, itemPrototype.InitPosition, 0.05f);
		scrollBox.ScrollObserver = scrollLocker;
		
		bouncingButtonPlay = new GUIBouncingItem(imageButtonPlay, preset, GUIBouncingItem.BounceType.Up);
		bouncingButtonPlay.clipName = "gui_bouncingplay";
	}
	
	/// <summary>
	/// Order matters: the scroll box, rows and locker are cleared first. InitUnlockedJobs must then
	/// fill unlockedJobs and make sure a selectedJobs entry exists before any rows are built,
	/// because each row's Update and the scroll to SelectedJobIndex read them.
	/// </summary>
	public void InitJobs(int jobsPackIndex, GUIPreset levelIconsPreset)
	{
		scrollBox.Clear(true);
		items.Clear();
		scrollLocker.Clear();

		currentJobsPack = GameManager.Data.GetJobsPack(jobsPackIndex);
		currentJobsPackIndex = jobsPackIndex;
		
		InitUnlockedJobs();

		Job[] jobs = currentJobsPack.Jobs;
		for(int i = 0; i < jobs.Length; ++i)
		{
			SelectJobItem jobItem = itemPrototype.CreateItem(i) as SelectJobItem;
			jobItem.AddToScrollBox(scrollBox);
			jobItem.Init(this, i, jobs[i], levelIconsPreset);
			
			items.Add(jobItem);
			scrollLocker.AddItem(jobItem.imageIcon);
		}
		
		scrollBox.Update();
		
		// Scrolls so the selected row's icon lines up with the first row position; this needs at
		// least one job and a stored selection below the row count.
		scrollBox.Scroll = new Vector2(0, items[SelectedJobIndex].imageIcon.ScreenRect.y - itemPrototype.InitPosition.y);
		
		UpdateJobInfo();
	}
	
	public void UpdateJobs()
	{
		foreach(SelectJobItem jobItem in items)
			jobItem.Update();
	}

	/// <summary>
	/// Turns a row position into the job's own index field. Example: with three jobs, row 3 or -1
	/// gives -1, and with no pack loaded every row gives -1.
	/// </summary>
	public int GetRealJobIndex(int itemIndex)
	{
		Job[] jobs = currentJobsPack != null ? currentJobsPack.Jobs : new Job[0];
		
		if(itemIndex < 0 || itemIndex >= jobs.Length)
			return -1;
		else
			return jobs[itemIndex].index;
	}
	
	/// <summary>
	/// Out-of-range rows and reselecting the current row are ignored. Otherwise the choice is
	/// stored for the current pack, and the info panel and every row marker are refreshed.
	/// </summary>
	public void SelectJob(int index)
	{
		if(index < 0 || index >= items.Count || SelectedJobIndex == index)
			return;
		
		selectedJobs[currentJobsPackIndex] = index;
		UpdateJobInfo();
		
		foreach(SelectJobItem jobItem in items)
			jobItem.UpdateSelected();
	}
	
	/// <summary>
	/// Unlocks jobs in order up to and including the first unfinished one. Example: with A finished
	/// and B unfinished among A, B, C, jobs A and B are unlocked and lastFinishedJobIndex ends at
	/// 1. If every job is finished, it ends at the last index.
	/// </summary>
	private void InitUnlockedJobs()
	{
		unlockedJobs.Clear();
		if(currentJobsPack == null)
			return ;
		
		Job[] jobs = currentJobsPack.Jobs;
		if(jobs.Length == 0)
			return;
	
		unlockedJobs.Add(jobs[0]);
		
		PlayerProfile profile = PlayerProfile.Current;
		
		int lastFinishedJobIndex = 0;
		for(int i = 0; i < jobs.Length; ++i)
		{
			lastFinishedJobIndex = i;
			
			unlockedJobs.Add(jobs[i]);
			
			JobInfo info = profile.Jobs.GetJobInfo(jobs[i]);
			if(!info.IsFinished)
				break;
		}
		
		// A pack's selection is set only the first time: a pending GUISelectJob.selectedJobIndex
		// is used and reset to -1, and otherwise the index found by the loop above is used.
		if(!selectedJobs.ContainsKey(currentJobsPackIndex))
		{
			if(GUISelectJob.selectedJobIndex != -1)
			{
				selectedJobs[currentJobsPackIndex] = GUISelectJob.selectedJobIndex;
				GUISelectJob.selectedJobIndex = -1;
			}
			else
			{
				selectedJobs[currentJobsPackIndex] = lastFinishedJobIndex;
			}
		}
	}
	
	public bool IsJobUnlocked(Job job)
	{
		return unlockedJobs.IndexOf(job) != -1;
	}

	/// <summary>
	/// With no valid selection, the texts are blanked and every star time shows the string for
	/// int.MaxValue.
	/// </summary>
	public void UpdateJobInfo()
	{
		if(SelectedJobIndex < 0 || SelectedJobIndex >= items.Count)
		{
			textLevelName.Text			= string.Empty;
			textFastestTimeInfo.Text	= string.Empty;
			textFastestTime.Text		= string.Empty;
			textTimeStar1.Text			= GameStats.TimeString(int.MaxValue);
			textTimeStars2.Text			= GameStats.TimeString(int.MaxValue);
			textTimeStars3.Text			= GameStats.TimeString(int.MaxValue);
			
			return;
		}
		
		Job job = items[SelectedJobIndex].Job;
		
		JobInfo info = PlayerProfile.Current.Jobs.GetJobInfo(job);
		
		bool jobUnlocked = IsJobUnlocked(job);
		// The play button is shown, and starts bouncing, only for an unlocked job.
		imageButtonPlay.FullyEnabled = jobUnlocked;
		if(jobUnlocked) bouncingButtonPlay.StartBouncing();
		if(jobUnlocked)
		{
			if(info.IsFinished)
			{
				textFastestTimeInfo.Text = Multilanguage.Get("text_job_best_time");
				textFastestTime.Text = GameStats.TimeString(info.BestTime);
			}
			else
			{
				textFastestTimeInfo.Text = Multilanguage.Get("text_job_not_played");
				textFastestTime.Text = Multilanguage.Get("text_play_this_stage");
			}
		}
		else
		{
			textFastestTimeInfo.Text = Multilanguage.Get("text_job_locked");
			textFastestTime.Text = Multilanguage.Get("text_play_prev_stage");
		}
		
		
		textLevelName.Text		= Multilanguage.Get(job.levelName);
		textTimeStars2.Text		= GameStats.TimeString(job.Time2Stars);
		textTimeStars3.Text		= GameStats.TimeString(job.Time3Stars);
	}
	
	public int SelectedPackIndex
	{
		get { return currentJobsPackIndex; }
	}
	
	/// <summary>
	/// The Dictionary indexer throws KeyNotFoundException if there is no entry for the current
	/// pack, which is the case before the first InitJobs.
	/// </summary>
	public int SelectedJobIndex
	{
		get { return selectedJobs[currentJobsPackIndex]; }
	}
}
