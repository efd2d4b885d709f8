using System;
using System.Collections.Generic;

using UnityEngine;

public class GUIAtlas
{
    private GUIManager parent;
    private Dictionary<string, string> atlasMap = new Dictionary<string, string>();
    private List<string> lowTextures = new List<string>();
    private List<GUIAtlasSession> sessionsStack = new List<GUIAtlasSession>();
    private GUIAtlasSession currentSession = new GUIAtlasSession();

    public GUIAtlas()
    {
        // Several screen names share one atlas texture; Get swaps the screen name for the atlas
        // name before any quality check, so keys here are screen names and values are atlas names.
        atlasMap.Add("buy_more_cash", "gift");
        atlasMap.Add("gameplay_dialog", "gift");
        atlasMap.Add("gameplay_tutorial", "gift");
        atlasMap.Add("hint", "gift");
        atlasMap.Add("leave_game", "gift");
        atlasMap.Add("rate_game", "gift");
        atlasMap.Add("challenges_start", "arena_start");
        atlasMap.Add("credits", "about");
        
        // The iPhone variants need their own entries, because lookup is an exact key match and no
        // suffix is stripped.
        atlasMap.Add("buy_more_cash_iphone", "gift_iphone");
        atlasMap.Add("gameplay_dialog_iphone", "gift_iphone");
        atlasMap.Add("gameplay_tutorial_iphone", "gift_iphone");
        atlasMap.Add("hint_iphone", "gift_iphone");
        atlasMap.Add("leave_game_iphone", "gift_iphone");
        atlasMap.Add("rate_game_iphone", "gift_iphone");
        
        atlasMap.Add("challenges_start_iphone", "arena_start_iphone");
        atlasMap.Add("credits_iphone", "about_iphone");
        
        // Names listed here get a "_c" suffix on old-generation devices, matched after the
        // atlasMap swap, so list atlas names rather than screen names.
        lowTextures.Add("shop");
        lowTextures.Add("shop_skin");
        lowTextures.Add("shop_upgrade");
        lowTextures.Add("first_new_game");
        lowTextures.Add("gift");
        lowTextures.Add("premium");
        lowTextures.Add("tutorial_bottles");
        lowTextures.Add("unlock_callofminions");
        
        lowTextures.Add("shop_iphone");
        lowTextures.Add("shop_skin_iphone");
        lowTextures.Add("shop_upgrade_iphone");
        lowTextures.Add("first_new_game_iphone");
        lowTextures.Add("gift_iphone");
        lowTextures.Add("premium_iphone");
        lowTextures.Add("tutorial_bottles_iphone");
        lowTextures.Add("unlock_callofminions_iphone");
    }

    /// <summary>
    /// Starts new session. All textures loaded by that session will be deleted after EndSession.
    /// </summary>
    public void StartSession()
    {
        // The previous session is pushed intact, so textures it loaded stay alive until its own
        // EndSession.
        sessionsStack.Add(currentSession);
        currentSession = new GUIAtlasSession();
    }

    /// <summary>
    /// Ends current session and removes all textures loaded by it.
    /// </summary>
    public void EndSession()
    {
        // Clearing happens before the pop, so only textures from the session being ended are
        // released. With an empty stack the same session object stays current and is simply
        // emptied.
        currentSession.Clear();
        if (sessionsStack.Count > 0)
        {
            currentSession = sessionsStack[sessionsStack.Count - 1];
            sessionsStack.RemoveAt(sessionsStack.Count - 1);
        }
    }
    
    /// <summary>
    /// Removes all textures loaded by current session.
    /// </summary>
    public void Clear()
    {
        if (currentSession != null)
        {
            currentSession.Clear();
        }
    }

    /// <summary>
    /// Gets instance of atlas with texture name as parameter. 
    /// Note: do not remove or modify returned Texture/Material.
    /// </summary>
    /// <param name="name">
    /// Name of texture to retrieve.
    /// </param>
    /// <returns>
    /// Texture with name "name".
    /// </returns>
    public Texture Get(string name)
    {
        // Order matters: mapping first, then the low-quality suffix. For example, "hint" becomes
        // "gift", which on an old device becomes "gift_c".
        if (atlasMap.ContainsKey(name))
        {
            name = atlasMap[name];
        }

        if (GraphicsQualityManager.DeviceGeneration == GraphicsQualityDeviceGeneration.Old &&
            lowTextures.Contains(name))
        {
            name += "_c";
        }

        return currentSession.GetAtlas(name);
    }
}
