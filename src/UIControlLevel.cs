/*
 * Awake stores the static instance and reloads GameData from PlayerPrefs, so each scene starts
 * from saved state. Start acts only in the Main scene, where it opens the screen that
 * GameData.gameUIName picks. Each create method gets a new view from NewGameObject and parents it
 * under this root through open. None of them closes the screen shown before, so callers destroy or
 * disable that screen themselves.
 */
using UnityEngine;

/// <summary>
/// Sits on the UI root of every scene: opens the screens and pop-ups under it. In the Main scene it
/// starts on the screen that GameData.gameUIName names.
/// </summary>
public class UIControlLevel : MonoBehaviour
{
	public static UIControlLevel instance;

	/// <summary>
	/// Chinese prompts: not enough gold to buy, not enough diamonds to buy, and grade too low to
	/// buy yet.
	/// </summary>
	public static string strGoldInfo = "金币不足，无法购买";
	public static string strDiamond = "钻石不足，无法购买";
	public static string strGradeInfo = "等级不够，还不能购买";

	void Awake()
	{
		instance = this;
		GameData.loadData();
	}

	void Start()
	{
		if (Application.loadedLevelName != "Main") return;
		switch (GameData.gameUIName)
		{
			case UIName.Robots:
				open(SingletonDontDestroy<NewGameObject>.Instance.createUIRobotsShow());
				break;
			case UIName.FlashSale:
				// The house comes first because instantiating UIMain runs its Awake, which sets
				// the UIMain.instance used two lines below.
				createRobotHouse();
				UISalesPromotion.Init();
				UIMain.instance.disableUI();
				open(SingletonDontDestroy<NewGameObject>.Instance.createUISalesPromotion());
				break;
			default:
				createRobotHouse();
				break;
		}
	}

	GameObject open(GameObject view)
	{
		// Setting parent keeps the world transform, so localScale is reset to 1 to undo the root's
		// scale.
		view.transform.parent = transform;
		view.transform.localScale = Vector3.one;
		return view;
	}

	/// <summary>The robot house: the hub and the 3D house around it.</summary>
	public void createRobotHouse()
	{
		Singleton<HouseSenceControl>.Instance.openHouseSence();
		open(SingletonDontDestroy<NewGameObject>.Instance.createUIMain());
	}

	public void colseHouseSence()
	{
		Singleton<HouseSenceControl>.Instance.closeHouseSence();
	}

	public void createRobotsShow() { open(SingletonDontDestroy<NewGameObject>.Instance.createUIRobotsShow()); }
	public void createWeaponsShow() { open(SingletonDontDestroy<NewGameObject>.Instance.createUIWeaponsShow()); }
	public void createSpecialEquipsShow() { open(SingletonDontDestroy<NewGameObject>.Instance.createUISpecialEquipsShow()); }
	public void createSalesPromotion() { open(SingletonDontDestroy<NewGameObject>.Instance.createUISalesPromotion()); }
	public void createSetting() { open(SingletonDontDestroy<NewGameObject>.Instance.createUISetting()); }
	public void createShop() { open(SingletonDontDestroy<NewGameObject>.Instance.createUIShop()); }
	public void createRobotUpgrade() { open(SingletonDontDestroy<NewGameObject>.Instance.createUIRobotUpgrade()); }
	public void createWeaponUpgrade() { open(SingletonDontDestroy<NewGameObject>.Instance.createUIWeaponUpgrade()); }
	public void createSpecialEquipUpgrade() { open(SingletonDontDestroy<NewGameObject>.Instance.createUISpecialEquipUpgrade()); }
	public void createPromptInfo() { open(SingletonDontDestroy<NewGameObject>.Instance.createUIPromptInfo()); }
	public void createSalePush() { open(SingletonDontDestroy<NewGameObject>.Instance.createUISalePush()); }

	public void createPlayPause()
	{
		// Makes no view here; the pause goes through UIControlInPlay.instance, so this works only
		// where that instance is set.
		UIControlInPlay.instance.pause();
	}
}
