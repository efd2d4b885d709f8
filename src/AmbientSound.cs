/*
 * Plays or stops the attached AudioSource to follow the player's sound setting. The setting is
 * read from the current profile whenever the component is enabled, and can be changed later
 * through UpdateUseSounds.
 */
using UnityEngine;

public class AmbientSound : MonoBehaviour, ICustomSound
{
	private AudioSource myAudio;
	private bool useSounds; // indicates whether user wants to use sounds or not

	void Awake ()
	{
		this.myAudio = this.audio;
		GameManager.AudioManager.RegisterCustomSound(this);
	}
	
	void OnEnable ()
	{
		useSounds = PlayerProfile.Current.UseSound;
		UpdateAudioSource();
	}

	private void UpdateAudioSource()
	{
		if (useSounds) {
			// isPlaying is checked first because calling Play on a source that is already playing
			// restarts the clip from its beginning.
			if (!myAudio.isPlaying)
			{
				myAudio.Play();
			}
		}
		else if (myAudio.isPlaying)
		{
			myAudio.Stop();
		}
	}
	
	public void UpdateUseSounds(bool use)
	{
		useSounds = use;
		UpdateAudioSource();
	}
}
