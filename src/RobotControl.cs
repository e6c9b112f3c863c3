using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's robot: blood, shield and its regeneration and walk speed from PlayerData; it walks
/// by the joystick on the flat ground and turns by the gesture drag; a jump robot flies, the others
/// move fast, each then cooling down; its three weapon emitters.
/// </summary>
public class RobotControl : MonoBehaviour
{
	public static RobotControl instance;

	public Transform head;
	// Left the gun, right the missile, top the laser; null when the player has no such weapon.
	public WeaponEmitter leftWeaponEmitter, rightWeaponEmitter, topWeaponEmitter;
	public float flyCDTime;  // the cool-down of a fly or a fast move, in seconds
	public float flyTime, flyHeight;
	public float fastMoveTime, fastMoveSpeedRatio;
	[HideInInspector]
	public float timeFlyReload;  // seconds since the last fly or fast move
	[HideInInspector]
	public bool isJumpRobot = false, isClickFly = false, isFireEmitter = false;
	[HideInInspector]
	public float currentBloodNum, maxBloodNum, currentShieldNum, maxShieldNum;
	float shieldBackSpeed, walkSpeed;
	bool isFastMove = false;
	float movePassTime = 0;  // of the running fly or fast move

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void init()
	{
		PlayerStruct robot = PlayerData.getPlayerData(GameData.currentPlayerRobot.playerID);
		maxBloodNum = currentBloodNum = robot.bloodNum;
		maxShieldNum = currentShieldNum = robot.shieldNum;
		shieldBackSpeed = robot.shieldBackSpeed;
		walkSpeed = robot.walkSpeed;
		isJumpRobot = robot.isJumpRobot;
		timeFlyReload = Mathf.Infinity;

		leftWeaponEmitter = initEmitter(leftWeaponEmitter, WeaponEmitterType.GunEmitter, PlayerWeaponData.getPlayerGunData());
		rightWeaponEmitter = initEmitter(rightWeaponEmitter, WeaponEmitterType.MissileEmitter, PlayerWeaponData.getPlayerMissileData());
		topWeaponEmitter = initEmitter(topWeaponEmitter, WeaponEmitterType.LaserEmitter, PlayerWeaponData.getPlayerLaserData());
	}

	/// <summary>
	/// The equipped weapon when it is of that type, else the first one owned of that type.
	/// </summary>
	WeaponEmitter initEmitter(WeaponEmitter emitter, WeaponEmitterType type, List<PlayerWeapon> weapons)
	{
		PlayerWeapon weapon = null;
		if (GameData.currentWeanponNature.weaponEmiiterType == type)
		{
			weapon = GameData.currentWeanponNature;
		}
		else
		{
			weapon = weapons.Find(w => w.weaponBuyState != (int)WeaponBuyState.NoBuy);
		}
		if (null == weapon)
		{
			emitter.gameObject.SetActive(false);
			return null;
		}
		emitter.init(type, weapon.weaponID);
		return emitter;
	}

	void Update()
	{
		if (GameController.instance.isGameOver)
		{
			return;
		}
		timeFlyReload += Time.deltaTime;
		currentShieldNum = Mathf.Min(maxShieldNum, currentShieldNum + shieldBackSpeed * Time.deltaTime);

		Vector2 joy = UIPlay.instance.joyDirection;
		float speed = walkSpeed;
		if (isFastMove)
		{
			speed *= fastMoveSpeedRatio;
			if (joy == Vector2.zero)
			{
				joy = Vector2.up;
			}
		}
		transform.position += (transform.forward * joy.y + transform.right * joy.x) * speed * Time.deltaTime;

		if (isClickFly || isFastMove)
		{
			movePassTime += Time.deltaTime;
			if (isClickFly && movePassTime > flyTime)
			{
				setFlyTowalk();
			}
			if (isFastMove && movePassTime > fastMoveTime)
			{
				isFastMove = false;
			}
		}
	}

	public void setWalkToFly()
	{
		isClickFly = true;
		movePassTime = 0;
		timeFlyReload = 0;
		transform.position = new Vector3(transform.position.x, flyHeight, transform.position.z);
	}

	public void setFlyTowalk()
	{
		isClickFly = false;
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	}

	public void setWalkToFastMove()
	{
		isFastMove = true;
		movePassTime = 0;
		timeFlyReload = 0;
	}

	public void turn(float degrees)
	{
		transform.Rotate(0, degrees, 0);
	}

	/// <summary>
	/// The shield takes the damage first. At no blood left the level is lost.
	/// </summary>
	public void damage(float num)
	{
		if (currentBloodNum <= 0)
		{
			return;
		}
		float toShield = Mathf.Min(currentShieldNum, num);
		currentShieldNum -= toShield;
		currentBloodNum -= num - toShield;
		if (currentBloodNum <= 0)
		{
			currentBloodNum = 0;
			GameController.instance.setGameOver(false);
		}
	}

	WeaponEmitter[] emitters()
	{
		return new WeaponEmitter[] { leftWeaponEmitter, rightWeaponEmitter, topWeaponEmitter };
	}

	public void firEmitter()
	{
		foreach (WeaponEmitter emitter in emitters())
		{
			emitWeapon(emitter);
		}
	}

	public void stopFireEmitter()
	{
		foreach (WeaponEmitter emitter in emitters())
		{
			stopEmitWeapon(emitter);
		}
	}

	public void emitWeapon(WeaponEmitter emitter)
	{
		if (null != emitter)
		{
			emitter.emit();
		}
	}

	public void stopEmitWeapon(WeaponEmitter emitter)
	{
		if (null != emitter)
		{
			emitter.stopEmit();
		}
	}
}
