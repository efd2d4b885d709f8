/*
 * Fills the jobs screen from the current player profile: two tournament point values, the current
 * points with a progress bar, then three job slots. Each slot is a group of four preset items
 * whose ids end in the slot number 1 to 3. UpdateJob hides the group for a null job, or shows it
 * and sets its star, icon and title. ShowJob resets the movement of the same four items.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIScriptJobs : GUIScript
{
	public override void Init(GUIPresetManager manager, GUIPreset preset)
	{
		base.Init(manager, preset);

        PlayerProfile profile = PlayerProfile.Current;
        preset.SetText("text_jp_start", profile.Jobs.GetTournamentPoints(profile.Jobs.Tournament).ToString());
        // The second value is the point figure for the tournament after the current one.
        preset.SetText("text_jp_end", profile.Jobs.GetTournamentPoints(profile.Jobs.Tournament+1).ToString());
        preset.SetText("text_jp", profile.Jobs.Points.ToString());
		
		preset.SetProgress("progress_jp", profile.Jobs.PointsProgress);
		
		UpdateTable();
		
        preset.UpdateTranslates();
	}
	
	/// <summary>
	/// Both trick job types share one icon name, and an unknown type is logged and yields an empty
	/// name fragment.
	/// </summary>
	private string	GetSpriteName(JobType type)
	{
		switch(type)
		{
		case JobType.TimeTrial:		return "timetrial";
		case JobType.Race:			return "race";
		case JobType.Collect:		return "collect";
		case JobType.Trick: 		return "trick";
		case JobType.Trick2:		return "trick";
		case JobType.NoDeath:		return "instantkill";
		
		default:
			Debug.Log("GUIScriptJobs.GetSpriteName: unknown JobType: " + type);
			return string.Empty;
		}
	}
	
	public void UpdateJob(int number, Job job)
	{
		if(job == null)
		{
			preset.Enable("jobs_getstars" + number, false);
			preset.Enable("jobs_icon" + number, false);
			preset.Enable("jobs_bt_start" + number, false);
			preset.Enable("jobs_title" + number, false);
		}
		else
		{
			preset.Enable("jobs_getstars" + number, true);
			preset.Enable("jobs_icon" + number, true);
			preset.Enable("jobs_bt_start" + number, true);
			preset.Enable("jobs_title" + number, true);
			
			// Example: a job with jobPoints 2 in slot 1 gets the sprite "icon_star_2_1"; the icon
			// sprite likewise ends in the slot number.
			preset.SetSprite("jobs_getstars" + number, "icon_star_" + job.jobPoints + "_" + number);
			preset.SetSprite("jobs_icon" + number, "jobs_icon_" + GetSpriteName(job.type) + number);
			preset.SetText("jobs_title" + number, Multilanguage.Get(job.translate));
		}
	}
	
	public void UpdateTable()
	{
		List<Job> jobs = PlayerProfile.Current.Jobs.ActiveJobs;
		// Reads exactly three entries, so ActiveJobs must hold at least three elements, with an
		// empty slot stored as a null entry that UpdateJob then hides.
		for(int i = 0; i < 3; i++)
			UpdateJob(i + 1, jobs[i]);
	}

	
	public void ShowJob(int number, bool show)
	{
		preset.ResetMovingItem("jobs_getstars" + number, show);	
		preset.ResetMovingItem("jobs_icon" + number, show);	
		preset.ResetMovingItem("jobs_bt_start" + number, show);	
		preset.ResetMovingItem("jobs_title" + number, show);	
	}
}
