using UnityEngine;

/// <summary>
/// Shows a weapon's figures on the weapons screen and its upgrade pop-up.
/// </summary>
public class WeaponDataShow : MonoBehaviour {
	public UILabel damage;
	public UILabel fireInterval;
	public UILabel magazineNum;
	public UILabel reloadTime;
	public UILabel attackRange;

	public void setWeaponShow(WeaponStruct weaponStruct) {
		damage.text = "" + weaponStruct.damage;
		fireInterval.text = "" + weaponStruct.fireInterval;
		magazineNum.text = "" + weaponStruct.magazineNum;
		reloadTime.text = "" + weaponStruct.reloadTime;
		attackRange.text = "" + weaponStruct.attackRange;
	}

	public void setWeaponShow(PlayerWeapon playerWeapon) {
		setWeaponShow(WeaponData.getWeaponData(playerWeapon.weaponID));
	}
}
