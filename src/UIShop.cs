using UnityEngine;

/// <summary>
/// The shop over the robots screen; only its return is rebuilt.
/// </summary>
public class UIShop : MonoBehaviour
{
	public static UIShop instance;

	public UIButton btnBack;

	void Awake()
	{
		instance = this;
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		UIEventListener.Get(btnBack.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
	}

	void OnClickBack(GameObject button)
	{
		Destroy(gameObject);
		if (UIRobotsShow.instance) UIRobotsShow.instance.enableUI();
	}

	public void enableUI()
	{
		btnBack.isEnabled = true;
	}
}
