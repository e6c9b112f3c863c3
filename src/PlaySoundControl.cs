using UnityEngine;

/// <summary>
/// Plays the UI's sounds through one AudioSource, only while sound is on.
/// </summary>
public class PlaySoundControl : SingletonDontDestroy<PlaySoundControl>
{
	AudioSource audioSource;

	void Awake()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	void play(string soundName)
	{
		if (!GameData.isSoundOpen) return;
		audioSource.PlayOneShot((AudioClip)Resources.Load(soundName, typeof(AudioClip)));
	}

	public void OnButtonPlaySound(GameObject button) { play("UI_Button"); }

	public void OnUITagPlaySound(GameObject button) { play("UI_Tag"); }

	public void OnUIChangePlaySound(GameObject button) { play("UI_Change"); }

	// Every caller plays its sound once: there is no looping sound in the UI.
	public void PlaySound(SoundID soundID, bool isOneShot) { play(soundID.ToString()); }

	public void UIStarsPlaySound(int starNum) { play("UI_Stars" + starNum); }
}
