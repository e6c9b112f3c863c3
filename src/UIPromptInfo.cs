using UnityEngine;

/// <summary>
/// A short message (strInfo) over a screen; its button closes it and gives the screen under it
/// back.
/// </summary>
public class UIPromptInfo : MonoBehaviour
{
	public static string strInfo = string.Empty;

	public UILabel labelInfo;
	public UIButton btnOk;

	void Awake()
	{
		labelInfo.text = strInfo;
		UIEventListener.Get(btnOk.gameObject).onClick += OnClickOk;
		UIEventListener.Get(btnOk.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
	}

	void OnClickOk(GameObject button)
	{
		Destroy(gameObject);
		// An upgrade pop-up lies over its list screen and keeps its focus: only UIWeaponUpgrade
		// disables itself for a prompt. UIRobotsShow disables itself only for a prompt about money.
		if (UIWeaponUpgrade.instance) UIWeaponUpgrade.instance.enableUI();
		else if (UIRobotUpgrade.instance || UISpecialEquipUpgrade.instance) return;
		else if (UIRobotsShow.instance) { if (!UIRobotsShow.instance.enabled) UIRobotsShow.instance.enableUI(); }
		else if (UIWeaponsShow.instance) UIWeaponsShow.instance.enableUI();
		else if (UISpecialEquipsShow.instance) UISpecialEquipsShow.instance.enableUI();
		else if (UIMain.instance) UIMain.instance.enableUI();
	}
}
