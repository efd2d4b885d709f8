using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music, the named GUI and gameplay clips and the voices of Sound objects.
/// Each AudioGroupID has its own voicesPerGroup voices (made on first use); a sound that finds no
/// free voice in its group is skipped. GUI clips play in the GUI group, gameplay clips in Other.
/// Nothing but the music plays while PlayerProfile.Current.UseSound is off; the music plays at
/// PlayerProfile.Current.MusicVolume. Made by GameManager from its audioManagerPrefab.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioClip music;
	public AudioClip[] guiSounds = new AudioClip[0];
	public AudioClip[] gameplaySounds = new AudioClip[0];
	public int voicesPerGroup = 4;
	
	/// <summary>
	/// Read in Start, because GameManager sets it right after Instantiate.
	/// </summary>
	public bool dontDestroyOnLoad = false;
	/// <summary>
	/// Makes GameManager destroy this manager before the next level loads.
	/// </summary>
	public bool forceDestroyOnLoad = false;
	
	private AudioSource musicSource;
	private Dictionary<AudioGroupID, AudioSource[]> voices = new Dictionary<AudioGroupID, AudioSource[]>();
	/// <summary>
	/// The Sound each voice last played for; a voice playing a named clip has no entry.
	/// </summary>
	private Dictionary<AudioSource, Sound> owners = new Dictionary<AudioSource, Sound>();
	private List<ICustomSound> customSounds = new List<ICustomSound>();
	
	void Awake()
	{
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.clip = music;
		musicSource.loop = true;
	}
	
	void Start()
	{
		if (dontDestroyOnLoad)
			DontDestroyOnLoad(gameObject);
		
		UpdateMusicVolume();
		if (music != null)
			musicSource.Play();
	}
	
	public void PlayGUISound(string name)
	{
		PlayClip(FindClip(guiSounds, name), AudioGroupID.GUI, 1.0f, 1.0f, false);
	}
	
	public void PlayGameplaySound(string name)
	{
		PlayClip(FindClip(gameplaySounds, name), AudioGroupID.Other, 1.0f, 1.0f, false);
	}
	
	/// <summary>
	/// Restarts the voice that is still playing this sound, or takes a free one of its group.
	/// </summary>
	public void PlaySound(Sound sound, bool loop)
	{
		AudioSource voice = GetVoice(sound);
		if (voice != null)
			voice.Stop();
		
		voice = PlayClip(sound.clip, sound.group, sound.volume, sound.Pitch, loop);
		if (voice != null)
			owners[voice] = sound;
	}
	
	/// <summary>
	/// The voice playing this sound now, or null.
	/// </summary>
	public AudioSource GetVoice(Sound sound)
	{
		AudioSource[] groupVoices;
		if (!voices.TryGetValue(sound.group, out groupVoices))
			return null;
		
		foreach (AudioSource voice in groupVoices)
		{
			Sound owner;
			if (voice.isPlaying && owners.TryGetValue(voice, out owner) && owner == sound)
				return voice;
		}
		return null;
	}
	
	public void RegisterCustomSound(ICustomSound customSound)
	{
		if (!customSounds.Contains(customSound))
			customSounds.Add(customSound);
	}
	
	/// <summary>
	/// Turning sounds off stops every voice. Then every registered ICustomSound still alive is told
	/// the new setting (they can be destroyed with their level while this manager lives on).
	/// </summary>
	public void UpdateUseSound()
	{
		bool useSound = PlayerProfile.Current.UseSound;
		if (!useSound)
		{
			foreach (AudioSource[] groupVoices in voices.Values)
			{
				foreach (AudioSource voice in groupVoices)
					voice.Stop();
			}
		}
		
		customSounds.RemoveAll(customSound => (customSound as UnityEngine.Object) == null);
		foreach (ICustomSound customSound in customSounds)
			customSound.UpdateUseSounds(useSound);
	}
	
	public void UpdateMusicVolume()
	{
		musicSource.volume = PlayerProfile.Current.MusicVolume;
	}
	
	/// <summary>
	/// An empty or unknown name gives null.
	/// </summary>
	private AudioClip FindClip(AudioClip[] clips, string name)
	{
		foreach (AudioClip clip in clips)
		{
			if (clip != null && clip.name == name)
				return clip;
		}
		return null;
	}
	
	private AudioSource PlayClip(AudioClip clip, AudioGroupID group, float volume, float pitch, bool loop)
	{
		if (clip == null || !PlayerProfile.Current.UseSound)
			return null;
		
		AudioSource voice = GetFreeVoice(group);
		if (voice == null)
			return null;
		
		owners.Remove(voice);
		voice.clip = clip;
		voice.volume = volume;
		voice.pitch = pitch;
		voice.loop = loop;
		voice.Play();
		return voice;
	}
	
	private AudioSource GetFreeVoice(AudioGroupID group)
	{
		AudioSource[] groupVoices;
		if (!voices.TryGetValue(group, out groupVoices))
		{
			groupVoices = new AudioSource[voicesPerGroup];
			for (int i = 0; i < voicesPerGroup; i++)
				groupVoices[i] = gameObject.AddComponent<AudioSource>();
			voices[group] = groupVoices;
		}
		
		foreach (AudioSource voice in groupVoices)
		{
			if (!voice.isPlaying)
				return voice;
		}
		return null;
	}
}
