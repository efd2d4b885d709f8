/*
 * Caches textures by name, loading each one with GUIManager.LoadTexture only on its first request.
 * Clear empties the cache, unloads unused assets and forces a garbage collection.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GUIAtlasSession
{
	private GUIAtlas parent;
	private Dictionary<string, Texture> atlases = new Dictionary<string, Texture>();

	public GUIAtlasSession()
	{
	}

	public Texture GetAtlas(string name)
	{
		if(!atlases.ContainsKey(name))
			atlases[name] = GUIManager.LoadTexture(name);

		return atlases[name];
	}

	public void Clear()
	{
		atlases.Clear();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
