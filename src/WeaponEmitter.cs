using UnityEngine;

/// <summary>
/// One weapon of the player's robot, its figures from WeaponData. While it fires, every fire
/// interval a shot leaves the magazine and hits the locked enemy within range; an empty magazine
/// reloads. A missile fires once a press.
/// </summary>
public class WeaponEmitter : MonoBehaviour
{
	[HideInInspector]
	public WeaponEmitterType m_weaponEmitterType = WeaponEmitterType.NULLEmitter;
	[HideInInspector]
	public WeaponState currentState = WeaponState.NORMAL;
	float damage, fireInterval, reloadTime, attackRange;
	int magazineNum, currentMagazineNum;
	float passTime;  // since the last shot, or since the reload began
	bool isEmit = false;

	public void init(WeaponEmitterType type, int weaponID)
	{
		WeaponStruct weapon = WeaponData.getWeaponData(weaponID);
		m_weaponEmitterType = type;
		damage = weapon.damage;
		fireInterval = weapon.fireInterval;
		reloadTime = weapon.reloadTime;
		attackRange = weapon.attackRange;
		currentMagazineNum = magazineNum = weapon.magazineNum;
		passTime = fireInterval;
	}

	public void emit()
	{
		isEmit = true;
	}

	public void stopEmit()
	{
		isEmit = false;
	}

	void Update()
	{
		passTime += Time.deltaTime;
		if (currentState == WeaponState.RELOAD)
		{
			if (passTime >= reloadTime)
			{
				currentMagazineNum = magazineNum;
				currentState = WeaponState.NORMAL;
			}
			return;
		}
		currentState = isEmit ? WeaponState.FIRE : WeaponState.NORMAL;
		if (!isEmit || passTime < fireInterval)
		{
			return;
		}
		passTime = 0;
		currentMagazineNum--;
		if (m_weaponEmitterType == WeaponEmitterType.MissileEmitter)
		{
			isEmit = false;
		}
		AIControl ai = SingletonDontDestroy<LockAimDetect>.Instance.currentLockedAI;
		if (null != ai && ai.distanceToPlayer <= attackRange)
		{
			ai.damage(damage);
			UIPlay.instance.isHitAim = true;
			UIPlay.instance.setHasHitPassTimeZero();
		}
		if (currentMagazineNum <= 0)
		{
			currentState = WeaponState.RELOAD;
		}
	}

	public float getCurrentReloadRatio()
	{
		return currentState == WeaponState.RELOAD ? Mathf.Clamp01(passTime / reloadTime) : 1;
	}

	public float getCurrentMagazineCountRatio()
	{
		return currentMagazineNum / (float)magazineNum;
	}
}
