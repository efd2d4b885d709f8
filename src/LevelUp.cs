/*
 * Applies the rewards for reaching a level. A LevelUp is built for a level, which at once pays
 * that level's coin and screw reward into PlayerProfile. If any icons are unlocked, it also raises
 * the flag that the shop and stats dialog read. UnlockIconDescriptor names an atlas sprite for
 * each unlocked item.
 */
using UnityEngine;

public class UnlockIconDescriptor
{
	/// <summary>
	/// Name of the atlas
	/// </summary>
	public string atlasName = string.Empty;
	
	/// <summary>
	/// Sprite id of the icon in the atlas
	/// </summary>
	public string spriteID = string.Empty;
	
	public UnlockIconDescriptor(string atlasName, string spriteID)
	{
		this.atlasName = atlasName;
		this.spriteID = spriteID;
	}
}

class LevelUp
{	
	public int level;
		
	public LevelReward levelReward;
	
	public UnlockIconDescriptor[] unlockedItems;
	
	public LevelUp(int level)
	{
		this.level = level;
		this.levelReward = GameManager.Data.GetLevelReward(level);
		this.unlockedItems = GameManager.Data.GetUnlockedItemsIconDescriptors(level);
		// The flag is set only when something unlocks. The shop clears it when the car design
		// preset is shown.
		if (this.unlockedItems.Length > 0)
		{
			PlayerProfile.Current.NewItemsUnlocked = true;
		}
		PlayerProfile.Current.Cash += this.levelReward.coins; 
		PlayerProfile.Current.SaveCash(); 
		PlayerProfile.Current.Screws += this.levelReward.screws;
		PlayerProfile.Current.SaveScrews();
	}
}
