/*
 * Loads a prefab by name from Resources and returns a new instance of it. Every public method is a
 * one-line wrapper over create, with either a fixed name or a name plus a numeric suffix. Nothing
 * here parents, scales or keeps the object; the caller owns it, and UIControlLevel.open and UIMain
 * parent it under the UI root at unit scale. A name with no resource makes Resources.Load return
 * null, and Instantiate then throws.
 */
using UnityEngine;

/// <summary>
/// Makes the live instance of each view (src/Resources/NAME.txt) that the screens open.
/// </summary>
public class NewGameObject : SingletonDontDestroy<NewGameObject>
{
	GameObject create(string name)
	{
		// Instantiate returns Object, so the cast holds only while the resource is a GameObject
		// prefab.
		return (GameObject)Instantiate(Resources.Load(name));
	}

	public GameObject createUIMain() { return create("UIMain"); }
	public GameObject createUIRobotsShow() { return create("UIRobotsShow"); }
	public GameObject createUIWeaponsShow() { return create("UIWeaponsShow"); }
	public GameObject createUISpecialEquipsShow() { return create("UISpecialEquipsShow"); }
	public GameObject createUISalesPromotion() { return create("UISalesPromotion"); }
	public GameObject createUIRobotUpgrade() { return create("UIRobotUpgrade"); }
	public GameObject createUIWeaponUpgrade() { return create("UIWeaponUpgrade"); }
	public GameObject createUISpecialEquipUpgrade() { return create("UISpecialEquipUpgrade"); }
	public GameObject createUIPromptInfo() { return create("UIPromptInfo"); }
	public GameObject createUISalePush() { return create("UISalePush"); }
	public GameObject createUISetting() { return create("UISetting"); }
	public GameObject createUIShop() { return create("UIShop"); }
	public GameObject createUIPlayerInfo() { return create("UIPlayerInfo"); }
	public GameObject createUIHandHint() { return create("UIHandHint"); }
	public GameObject createUIHintPanel() { return create("UIHintPanel"); }
	public GameObject createUIPlayPause() { return create("UIPlayPause"); }
	public GameObject createUIPlaySuccess() { return create("UIPlaySuccess"); }
	public GameObject createUIPlayFail() { return create("UIPlayFail"); }
	public GameObject createUIShowFullScreenSmall() { return create("UIShowFullScreenSmall"); }
	/// <summary>
	/// The three weapon buttons load resources named WeaponBtn..., not UIBtnWeapon... as the method
	/// names read.
	/// </summary>
	public GameObject createUIBtnWeaponBullet() { return create("WeaponBtnBullet"); }
	public GameObject createUIBtnWeaponLaser() { return create("WeaponBtnLaser"); }
	public GameObject createUIBtnWeaponMissile() { return create("WeaponBtnMissile"); }
	/// <summary>
	/// The number is appended unpadded: groupID 3 loads "PlayerShowRobot3".
	/// </summary>
	public GameObject createPlayerShowRobot(int groupID) { return create("PlayerShowRobot" + groupID); }
	public GameObject createWeaponEquipmentGun(int id) { return create("WeaponEquipmentGun" + id); }
	public GameObject createWeaponEquipmentLaser(int id) { return create("WeaponEquipmentLaser" + id); }
	public GameObject createWeaponEquipmentMissile(int id) { return create("WeaponEquipmentMissile" + id); }
}
