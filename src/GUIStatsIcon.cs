/*
 * Animates one reward icon on the stats scroll and pays its experience into PlayerProfile. The
 * parent scroll starts IconScrollCoroutine, which slides the icon into place, trickles its
 * experience in over one second with a short pulse, and then fades it out. Skip can be called at
 * any time to credit what is left at once and end the slide and trickle phases early.
 */
using UnityEngine;
using System.Collections;

public class GUIStatsIcon
{
	private const float moveDuration = 0.15f;
	private const float scaleDuration = 0.07f;
	private const float experienceDuration = 1.0f;
	private const float fadeDuration = 0.05f;
	private const float delay = 0.2f;
	
	private GUIScriptStatsScroll parent;
	private GUIStatsIconType iconType;
	private IGUIImage image;
	private int count;
	private int experience;
	private int experienceLeft;
	
	private bool skipped;
	
	public GUIStatsIcon(GUIScriptStatsScroll parent, GUIStatsIconType iconType, IGUIImage image, int count, int expFactor)
	{
		this.parent = parent;
		this.iconType = iconType;
		this.image = image;
		this.count = count;
		// Total experience is count times expFactor; for example, 4 items at factor 5 give 20.
		// experienceLeft counts down as it is paid out.
		this.experience = this.experienceLeft = count * expFactor;
	}
	
	public IEnumerator IconScrollCoroutine()
	{
		GUIStats guiStats = this.parent.Preset.Manager as GUIStats;
		float timeStart = GameManager.GameTime;
		while (GameManager.GameTime - timeStart < moveDuration && !this.skipped)
		{
			this.image.ScreenRect =	Helpers.Lerp(parent.rectInitPosition.Rect, parent.rectTargetPosition.Rect, (GameManager.GameTime - timeStart) / moveDuration);
			yield return null;
		}
		this.image.ScreenRect = parent.rectTargetPosition.Rect;
		Rect baseRect = this.image.ScreenRect;
		// The rate spreads the whole amount over experienceDuration; for example, 20 experience
		// over 1 s is 20 per second.
		float experienceSpeed = (float)this.experience / experienceDuration;
		
		if (!this.skipped)
		{
			this.parent.ShowExperienceText(true);
			this.parent.ShowInfoText(true, this.iconType, this.count);
			this.parent.EmitParticles();
		}
		
		timeStart = GameManager.GameTime;
		float experienceDelta = 0;
		guiStats.soundProgress.Play(true);
		while (GameManager.GameTime - timeStart < experienceDuration && !this.skipped)
		{
			guiStats.soundProgress.Pitch = guiStats.pitchRange.Lerp(PlayerProfile.Current.ExperienceProgress);
			// Only whole points are credited. The fraction carries over between frames, so at 60
			// fps and 20 per second about 0.33 is added per frame and a point is paid roughly
			// every third frame.
			experienceDelta += Mathf.Min(this.experienceLeft, Time.deltaTime * experienceSpeed);
			if (experienceDelta >= 1.0f)
			{
				PlayerProfile.Current.Experience += (int)experienceDelta;
				this.experienceLeft -= (int)experienceDelta;
				this.parent.UpdateExperienceText(this.experience - this.experienceLeft);
				experienceDelta -= (int)experienceDelta;	
			}
			float alpha = GameManager.GameTime - timeStart;
			
			// For the first 0.07 s the icon swells by up to sin(π/2)·0.3 = 30% and shrinks back. x
			// and y are shifted by half the growth so the icon stays centred.
			if (alpha < scaleDuration)
			{
				alpha = Mathf.Sin(alpha / scaleDuration * Mathf.PI) * 0.3f;
				Rect r = baseRect;
				r.x -= r.width * alpha * 0.5f;
				r.y -= r.height * alpha * 0.5f;
				alpha += 1.0f;
				r.width *= alpha;
				r.height *= alpha;
				this.image.ScreenRect = r;
			}
			else
			{
				this.image.ScreenRect = baseRect;
			}
			yield return null;
		}
		// Rounding can leave a remainder when the timer ends, so it is paid here to reach the
		// exact total.
		if (this.experienceLeft > 0)
		{
			PlayerProfile.Current.Experience += this.experienceLeft;
			this.experienceLeft = 0;
			this.parent.UpdateExperienceText(this.experience);
		}
		
		guiStats.soundProgress.Stop();
		
		this.parent.ShowExperienceText(false);
		this.parent.ShowInfoText(false, GUIStatsIconType.Unknown, -1);
		
		timeStart = GameManager.GameTime;
		// The fade runs even after Skip.
		while (GameManager.GameTime - timeStart < fadeDuration)
		{
			this.image.Alpha = 1.0f - (GameManager.GameTime - timeStart) / fadeDuration;
			yield return null;
		}
		this.image.Alpha = 0.0f;
		yield return null;
	}
	
	public void Skip()
	{
		if (this.skipped)
		{
			return;
		}
		this.skipped = true;
		// experienceLeft is zeroed, so the coroutine's final top-up adds nothing more and no
		// experience is counted twice.
		if (this.experienceLeft > 0)
		{
			PlayerProfile.Current.Experience += this.experienceLeft;
			this.parent.UpdateExperienceText(this.experience);
			this.experienceLeft = 0;
		}
	}
	
	public static float IconDuration
	{
		get { return 1.4f; }
	}
	
	public int Experience
	{
		get { return this.experience; }
	}
}
