using System;
using UnityEngine;

/// <summary>
/// An inspector-set sound (clip, volume, group) played through the AudioManager. It holds at most
/// one voice: Play restarts it, and Pitch, Stop and IsPlaying act on it. Nothing plays while
/// PlayerProfile.Current.UseSound is off, without a clip, without an AudioManager in the scene, or
/// when every voice of the group is busy.
/// </summary>
[Serializable]
public class Sound
{
	public AudioClip clip;
	public float volume = 1.0f;
	public AudioGroupID group = AudioGroupID.Other;
	
	private float pitch = 1.0f;
	
	public Sound()
	{
	}
	
	public Sound(AudioGroupID group)
	{
		this.group = group;
	}
	
	public void Play()
	{
		Play(false);
	}
	
	public void Play(bool loop)
	{
		if (GameManager.AudioManager != null)
			GameManager.AudioManager.PlaySound(this, loop);
	}
	
	public void Stop()
	{
		AudioSource voice = Voice;
		if (voice != null)
			voice.Stop();
	}
	
	/// <summary>
	/// Kept for the next Play, and applied at once to the voice playing now.
	/// </summary>
	public float Pitch
	{
		get { return pitch; }
		set
		{
			pitch = value;
			AudioSource voice = Voice;
			if (voice != null)
				voice.pitch = value;
		}
	}
	
	public bool IsPlaying
	{
		get { return Voice != null; }
	}
	
	private AudioSource Voice
	{
		get { return GameManager.AudioManager != null ? GameManager.AudioManager.GetVoice(this) : null; }
	}
}
