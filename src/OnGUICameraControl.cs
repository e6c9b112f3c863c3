using UnityEngine;

/// <summary>
/// The GUI camera's 3D side of the equipment screens: the anchors where the robot and weapon
/// models of the upgrade pop-ups stand, the pop-up boxes, the weapon arrows and the weapon grid
/// of each tab.
/// </summary>
public class OnGUICameraControl : SingletonDontDestroy<OnGUICameraControl>
{
	public Transform currentRobotPostion;
	public Transform weaponEquipmentPosition;
	public GameObject upboxSmall;
	public GameObject upboxBig;
	public GameObject weaponArrow;
	public GameObject gridGun;
	public GameObject gridLaser;
	public GameObject gridMissile;

	public bool isStartUpdate;
	public bool isRobotUpgrade;
	public bool isRobotWeaponUpgrade;

	void Awake()
	{
		currentRobotPostion = child("currentRobotPostion").transform;
		weaponEquipmentPosition = child("weaponEquipmentPosition").transform;
		upboxSmall = child("upboxSmall");
		upboxBig = child("upboxBig");
		weaponArrow = child("weaponArrow");
		gridGun = child("gridGun");
		gridLaser = child("gridLaser");
		gridMissile = child("gridMissile");
		upboxSmall.SetActive(false);
		upboxBig.SetActive(false);
		weaponArrow.SetActive(false);
		setCurrentGridPosition(WeaponEmitterType.NULLEmitter);
	}

	GameObject child(string childName)
	{
		GameObject go = new GameObject(childName);
		go.transform.parent = transform;
		return go;
	}

	public void setRobotUpgrade() { isRobotUpgrade = true; }

	public void setRobotWeaponUpgrade() { isRobotWeaponUpgrade = true; }

	public void setCloseRobotWeaponUpgrade() { isRobotWeaponUpgrade = false; }

	public void OpenHideUpboxSmall() { upboxSmall.SetActive(true); }

	public void HideHideUpboxSmall() { upboxSmall.SetActive(false); }

	public void HideHideUpboxBig() { upboxBig.SetActive(false); }

	public void OpenHideWeaponArrow() { weaponArrow.SetActive(true); }

	public void HideHideWeaponArrow() { weaponArrow.SetActive(false); }

	public void initGirdWeapon() { isStartUpdate = true; }

	/// <summary>Shows the weapon grid of that tab only; NULLEmitter hides them all.</summary>
	public void setCurrentGridPosition(WeaponEmitterType weaponEmitterType)
	{
		gridGun.SetActive(weaponEmitterType == WeaponEmitterType.GunEmitter);
		gridLaser.SetActive(weaponEmitterType == WeaponEmitterType.LaserEmitter);
		gridMissile.SetActive(weaponEmitterType == WeaponEmitterType.MissileEmitter);
	}
}
