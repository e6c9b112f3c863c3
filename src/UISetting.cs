/*
 * Awake wires the three buttons, each also to the click sound, and draws the icons from GameData.
 * A toggle flips the GameData flag, which saves at once, and then redraws both icons from
 * GameData, so they always show the stored state.
 */
using UnityEngine;

/// <summary>
/// The settings pop-up: music and sound on or off; closing it gives the screen that opened it
/// back.
/// </summary>
public class UISetting : MonoBehaviour
{
	public UIButton btnMusic;
	public UIButton btnSound;
	public UIButton btnExit;

	void Awake()
	{
		UIEventListener.Get(btnMusic.gameObject).onClick += OnClickMusic;
		UIEventListener.Get(btnSound.gameObject).onClick += OnClickSound;
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
		UIEventListener.Get(btnMusic.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnSound.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		setSound();
	}

	void OnClickMusic(GameObject button)
	{
		if (GameData.isMusicOpen) GameData.CloseMusic();
		else GameData.OpenMusic();
		setSound();
	}

	void OnClickSound(GameObject button)
	{
		if (GameData.isSoundOpen) GameData.CloseSound();
		else GameData.OpenSound();
		setSound();
	}

	void setSound()
	{
		// The first sprite name is shown when the setting is on, the second when it is off.
		btnMusic.GetComponentInChildren<UISprite>().spriteName = GameData.isMusicOpen ? "Music_Kai" : "Music_Guan";
		btnSound.GetComponentInChildren<UISprite>().spriteName = GameData.isSoundOpen ? "Sound_Kai" : "Sound_Guan";
	}

	void OnClickExit(GameObject button)
	{
		Destroy(gameObject);
		// Only the first screen found, checked in this order, is re-enabled; the hub is the last
		// fallback.
		if (UIRobotsShow.instance) UIRobotsShow.instance.enableUI();
		else if (UIWeaponsShow.instance) UIWeaponsShow.instance.enableUI();
		else if (UISpecialEquipsShow.instance) UISpecialEquipsShow.instance.enableUI();
		else if (UIMain.instance) UIMain.instance.enableUI();
	}
}
