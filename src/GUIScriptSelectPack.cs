/*
 * Builds the horizontal carousel of job packs and tracks which packs are locked. The prototype
 * clones seven template items per pack. SelectPackItem.Init fills the name, icon, score and
 * required star count once. Update then decides locking from the player's star total and the
 * profile lock, and a tap on an unlocked icon passes the pack index to the parent's
 * selectPackCallback.
 */
using UnityEngine;

public class SelectPackItemPrototype : GUIScrolledItemPrototype
{
	public const string ID_IMAGE_BACKGROUND = "m_pack01";
	public const string ID_IMAGE_ICON = "m_pack_icon_01";
	public const string ID_IMAGE_LOCK = "m_pack01_lock";
	public const string ID_TEXT_NAME = "m_pack01_name";
	public const string ID_TEXT_STARS = "m_pack01_stars";
	public const string ID_TEXT_SCORE = "m_pack01_totalscore";
	public const string ID_TEXT_STARS_REQUIRED = "m_pack01_starsX";
	
	public SelectPackItemPrototype(GUIPreset preset) : 
		base(	GUIScrollBoxType.Horizontal, 
				preset, 
				"rect_scroll_bg", 
				new string[] { ID_IMAGE_BACKGROUND,
				ID_IMAGE_ICON,
				ID_IMAGE_LOCK,
				ID_TEXT_NAME,
				ID_TEXT_STARS,
				ID_TEXT_SCORE,
				ID_TEXT_STARS_REQUIRED } )
	{
	}
	
	/// <summary>
	/// Packs start at the bounding rect's left edge with an x offset of half its width; a 400-wide
	/// bound gives an offset of 200.
	/// </summary>
	protected override void UpdateInitPositionAndOffset()
	{
		initPosition.x = boundingRect.x;
		offset.x = (int)(boundingRect.width * 0.5f);
	}
	
	protected override GUIScrolledItem CreateNewItem()
	{
		return new SelectPackItem(initRect);
	}
	
	/// <summary>
	/// Returns the top-left corner of the template background item's screen rect.
	/// </summary>
	public Vector2 ScrollLockPosition
	{
		get 
		{
			IGUIItem background = items[ID_IMAGE_BACKGROUND];
			return new Vector2(background.ScreenRect.x, background.ScreenRect.y); 
		}
	}
}

public class SelectPackItem : GUIScrolledItem
{
	const string ID_SPRITE_ICON_PREFIX = "m_pack_icon_0";
	
	public IGUIItem imageBackground;
	IGUIImage imageIcon;
	IGUIImage imageLock;
	IGUITextField textName;
	IGUITextField textStars;
	IGUITextField textScore;
	IGUITextField textStarsRequired;
	
	bool isLocked;
	int	starsCount;
	int totalScore;
	
	public SelectPackItem(GUIRect initRect) : base(initRect)
	{
	}
	
	public void Init(	GUIScriptSelectPack parent, 
						int index, 
						GUIPreset preset)
	{
		base.Init(parent, index);
		
		imageBackground = items[SelectPackItemPrototype.ID_IMAGE_BACKGROUND + index] as IGUIImage;
		imageIcon = items[SelectPackItemPrototype.ID_IMAGE_ICON + index] as IGUIImage;
		imageLock = items[SelectPackItemPrototype.ID_IMAGE_LOCK + index] as IGUIImage;
		textName = items[SelectPackItemPrototype.ID_TEXT_NAME + index] as IGUITextField;
		textStars = items[SelectPackItemPrototype.ID_TEXT_STARS + index] as IGUITextField;
		textScore = items[SelectPackItemPrototype.ID_TEXT_SCORE + index] as IGUITextField;
		textStarsRequired = items[SelectPackItemPrototype.ID_TEXT_STARS_REQUIRED + index] as IGUITextField;
		
		starsCount = GameManager.Data.GetJobsPackStarsCount(index);
		totalScore = GameManager.Data.GetJobsPackTotalScore(index);
		
		imageBackground.FullyEnabled = true;
		imageIcon.FullyEnabled = true;
		// Icon names are built one-based from a fixed prefix: index 0 loads "m_pack_icon_01", but
		// index 10 would give "m_pack_icon_011".
		imageIcon.Sprite = preset.GetSprite(ID_SPRITE_ICON_PREFIX + (index + 1));
		
		textName.Text = Multilanguage.Get("pack_name" + (index + 1));
		textStars.FullyEnabled = true;
		textScore.Text = Multilanguage.Get("text_package_score") + " : " + totalScore;
		textStarsRequired.Text = GameManager.Data.GetJobsPack(index).minStarsCount.ToString();
		
		scrollBox.AddButtonCallback(imageIcon, new GUIButtonCallback(IconPushed));
	}
	
	/// <summary>
	/// isLocked is set only here, so this must run after Init, and again whenever the player's star
	/// total changes, before taps are handled.
	/// </summary>
	public void Update(int totalStarsCount)
	{
		JobsPack jobsPack = GameManager.Data.GetJobsPack(index);
		// Locked when the player has fewer stars than the pack needs, or when the profile reports
		// the pack's lockID as locked; for example, 12 stars against a minimum of 15 locks it.
		isLocked = totalStarsCount < jobsPack.minStarsCount || PlayerProfile.Current.IsLocked(jobsPack.lockID);
		
		imageLock.FullyEnabled = isLocked;
		textScore.FullyEnabled = !isLocked;
		
		if(isLocked)
		{
			textStarsRequired.FullyEnabled = true;
			textStars.Text = Multilanguage.Get("text_required");
		}
		else
		{
			textStarsRequired.FullyEnabled = false;
			textStars.Text = starsCount.ToString();
		}
	}
	
	/// <summary>
	/// A tap on a locked pack only plays the refusal sound, and the selection callback is optional
	/// even when the pack is unlocked.
	/// </summary>
	private void IconPushed(GUIButton sender, MyTouch touch)
	{
		if(!isLocked)
		{
			GUIScriptSelectPack parentScript = parent as GUIScriptSelectPack;
			if(parentScript.selectPackCallback != null)
				parentScript.selectPackCallback(index);
			
			GameManager.AudioManager.PlayGUISound("gui_default_click");
		}
		

		else
			GameManager.AudioManager.PlayGUISound("gui_no");

	}
	
	public int StarsCount
	{
		get { return starsCount; }
	}
}
