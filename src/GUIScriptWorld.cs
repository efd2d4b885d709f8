/*
 * Sets up the world map buttons for a given tutorial step, and lets other code swap their sprites
 * or scale them about their centers. The three-argument Init stores the step and then runs the
 * plain Init; calling the plain Init alone leaves the step at its default value. Each step fetches
 * and attaches a growing set of buttons and disables the rest. Only STEP_05 and the default branch
 * record the original rects that Scale reads.
 */
using UnityEngine;

public class GUIScriptWorld : GUIScript
{
	
	/// <summary>
	/// Read by Init and set only by the three-argument Init.
	/// </summary>
	Tutorial	tutor;
	IGUIImage garage;
	IGUIImage job;
    IGUIImage info;
    IGUIImage race;
    IGUIImage options;
    IGUIImage news;
	IGUIImage multi;
	IGUIImage cash;
	
    IGUISprite info_s;
    IGUISprite garage_s;
    IGUISprite race_s;
    IGUISprite job_s;
    IGUISprite options_s;
    IGUISprite news_s;

    /// <summary>
    /// Alternate sprite for each button, chosen by SwitchSprite when its flag is true; the plain
    /// sprites above are used otherwise.
    /// </summary>
    IGUISprite cash_info;
    IGUISprite cash_garage;
    IGUISprite cash_job;
    IGUISprite cash_race;
    IGUISprite cash_options;
    IGUISprite cash_news;
	
	/// <summary>
	/// Unscaled screen rects captured in Init. Scale always works from these, so repeated calls do
	/// not compound.
	/// </summary>
	Rect	infoRect;
	Rect	garageRect;
	Rect	raceRect;
	Rect	jobRect;
	Rect	optionsRect;
	Rect	newsRect;
	
	public override void Init(GUIPresetManager manager, GUIPreset preset)
	{
		base.Init(manager, preset);
		{
			cash_info = preset.GetSprite("world_cash_info");
			cash_garage = preset.GetSprite("world_cash_garage");
			cash_race = preset.GetSprite("world_cash_race");
			cash_job = preset.GetSprite("world_cash_job");
			cash_news = preset.GetSprite("world_cash_news");
			cash_options = preset.GetSprite("world_cash_options");
			
	        info_s = preset.GetSprite("world_info");
	        garage_s = preset.GetSprite("world_garage");
	        job_s = preset.GetSprite("world_job");
	        race_s = preset.GetSprite("world_race");
	        news_s = preset.GetSprite("world_news");
	        options_s = preset.GetSprite("world_options");
		}
		
		// Each later step exposes more buttons: STEP_02 only the garage, STEP_03 adds job, STEP_04
		// adds race, and STEP_05 and the default add info, options and news. Multiplayer and
		// collect-cash stay disabled in every branch.
		switch(tutor)
		{
		case Tutorial.STEP_02:
			garage = preset.GetImage("world_garage");
	        preset.AddTransformAttachment(garage, "garage_button");
            preset.Enable("world_info", false);
            preset.Enable("world_options", false);
            preset.Enable("world_news", false);
			
	        preset.Enable("world_job", false);
	        preset.Enable("world_race", false);
	        preset.Enable("world_multiplayer", false);
	        preset.Enable("world_collectcash", false);
			break;
		
		case Tutorial.STEP_03:
			garage = preset.GetImage("world_garage");
	        preset.AddTransformAttachment(garage, "garage_button");
			job = preset.GetImage("world_job");
			preset.AddTransformAttachment(job, "job_button");
            preset.Enable("world_info", false);
            preset.Enable("world_options", false);
            preset.Enable("world_news", false);
			
            preset.Enable("world_race", false);
            preset.Enable("world_multiplayer", false);
            preset.Enable("world_collectcash", false);
			break;
		
		case Tutorial.STEP_04:
			garage = preset.GetImage("world_garage");
            preset.AddTransformAttachment(garage, "garage_button");
			job = preset.GetImage("world_job");
			preset.AddTransformAttachment(job, "job_button");
			race = preset.GetImage("world_race");
			preset.AddTransformAttachment(race, "race_button");
            preset.Enable("world_info", false);
            preset.Enable("world_options", false);
            preset.Enable("world_news", false);
			
            preset.Enable("world_multiplayer", false);
            preset.Enable("world_collectcash", false);
			break;

		case Tutorial.STEP_05:
			garage = preset.GetImage("world_garage");
            preset.AddTransformAttachment(garage, "garage_button");
			job = preset.GetImage("world_job");
			preset.AddTransformAttachment(job, "job_button");
			race = preset.GetImage("world_race");
			preset.AddTransformAttachment(race, "race_button");
			info = preset.GetImage("world_info");
			preset.AddTransformAttachment(info, "info_button");
			options = preset.GetImage("world_options");
			preset.AddTransformAttachment(options, "options_button");
			news = preset.GetImage("world_news");
			preset.AddTransformAttachment(news, "news_button");
			
            preset.Enable("world_multiplayer", false);
            preset.Enable("world_collectcash", false);

			// Earlier steps leave these rects and the unfetched button fields unset, so
			// SwitchSprite and Scale should only target buttons that the current step fetched.
			infoRect = info.ScreenRect;
			garageRect = garage.ScreenRect;
			raceRect = race.ScreenRect;
			optionsRect = options.ScreenRect;
			jobRect = job.ScreenRect;
			newsRect = news.ScreenRect;
			break;

		default:
			garage = preset.GetImage("world_garage");
            preset.AddTransformAttachment(garage, "garage_button");
			job = preset.GetImage("world_job");
			preset.AddTransformAttachment(job, "job_button");
			race = preset.GetImage("world_race");
			preset.AddTransformAttachment(race, "race_button");
			info = preset.GetImage("world_info");
			preset.AddTransformAttachment(info, "info_button");
			options = preset.GetImage("world_options");
			preset.AddTransformAttachment(options, "options_button");
			news = preset.GetImage("world_news");
			preset.AddTransformAttachment(news, "news_button");
	
            preset.Enable("world_multiplayer", false);
            preset.Enable("world_collectcash", false);

			infoRect = info.ScreenRect;
             garageRect = garage.ScreenRect;
			raceRect = race.ScreenRect;
			optionsRect = options.ScreenRect;
			jobRect = job.ScreenRect;
			newsRect = news.ScreenRect;
			break;
		}
	}
	
    /// <summary>
    /// Sets the step first, because the two-argument Init reads tutor.
    /// </summary>
    public void Init(GUIPresetManager manager, GUIPreset preset, int tut)
    {
		this.tutor = (Tutorial)tut;
		this.Init(manager, preset);
    }
	
    /// <summary>
    /// The int is cast to ButtonIndex, and a value matching none of the six cases changes nothing.
    /// </summary>
    public void SwitchSprite(int button, bool cash)
	{
        switch ((ButtonIndex)button)
		{
		case ButtonIndex.INFO	 : info.Sprite = (cash == true) ? cash_info : info_s; break;
		case ButtonIndex.JOB	 : job.Sprite = (cash == true) ? cash_job : job_s; break;
		case ButtonIndex.GARAGE	 : garage.Sprite = (cash == true) ? cash_garage : garage_s; break;
		case ButtonIndex.RACE	 : race.Sprite = (cash == true) ? cash_race : race_s; break;
		case ButtonIndex.NEWS	 : news.Sprite = (cash == true) ? cash_news : news_s; break;
		case ButtonIndex.OPTIONS : options.Sprite = (cash == true) ? cash_options : options_s; break;
		}
	}
	
	/// <summary>
	/// Scales a button about its center using its stored rect, truncating to whole pixels. Example:
	/// a rect at (100,50) sized 80x40 with s=0.5 becomes 40x20 at (120,60); with s=1.5 it becomes
	/// 120x60 at (80,40).
	/// </summary>
	public void Scale(ButtonIndex button, float s)
		{
			
			switch(button)
			{
			case ButtonIndex.INFO :
			{
			int sw = (int)(infoRect.width * s);
			int sh = (int)(infoRect.height * s);
			int sx = (int)(infoRect.x + (infoRect.width - sw) / 2);
			int sy = (int)(infoRect.y + (infoRect.height - sh) / 2);
			
			info.ScreenRect = new Rect(
					sx,
					sy,
					sw,
					sh);
			}break;
			
			case ButtonIndex.GARAGE :
			{
			int sw = (int)(garageRect.width * s);
			int sh = (int)(garageRect.height * s);
			int sx = (int)(garageRect.x + (garageRect.width - sw) / 2);
			int sy = (int)(garageRect.y + (garageRect.height - sh) / 2);
			
			garage.ScreenRect = new Rect(
					sx,
					sy,
					sw,
					sh);
			}break;
			
			case ButtonIndex.JOB :
			{
			int sw = (int)(jobRect.width * s);
			int sh = (int)(jobRect.height * s);
			int sx = (int)(jobRect.x + (jobRect.width - sw) / 2);
			int sy = (int)(jobRect.y + (jobRect.height - sh) / 2);
			
			job.ScreenRect = new Rect(
					sx,
					sy,
					sw,
					sh);
			}break;
			
			case ButtonIndex.RACE :
			{
			int sw = (int)(raceRect.width * s);
			int sh = (int)(raceRect.height * s);
			int sx = (int)(raceRect.x + (raceRect.width - sw) / 2);
			int sy = (int)(raceRect.y + (raceRect.height - sh) / 2);
			
			race.ScreenRect = new Rect(
					sx,
					sy,
					sw,
					sh);
			}break;
			
			case ButtonIndex.OPTIONS :
			{
			int sw = (int)(optionsRect.width * s);
			int sh = (int)(optionsRect.height * s);
			int sx = (int)(optionsRect.x + (optionsRect.width - sw) / 2);
			int sy = (int)(optionsRect.y + (optionsRect.height - sh) / 2);
			
			options.ScreenRect = new Rect(
					sx,
					sy,
					sw,
					sh);
			}break;
			
			case ButtonIndex.NEWS :
			{
			int sw = (int)(newsRect.width * s);
			int sh = (int)(newsRect.height * s);
			int sx = (int)(newsRect.x + (newsRect.width - sw) / 2);
			int sy = (int)(newsRect.y + (newsRect.height - sh) / 2);
			
			news.ScreenRect = new Rect(
					sx,
					sy,
					sw,
					sh);
			}break;
			}
		}
}
