using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the level that GameData.currentPlayerLevel names: makes its AI, counts the enemies down,
/// and ends it as a win or a loss. Level 1, while its lessons are not over, has only the three
/// lesson enemies, made one after the other.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController instance;

	[HideInInspector]
	public List<AIControl> aiCtrl = new List<AIControl>();
	[HideInInspector]
	public LevelMode currentLevelMode;
	[HideInInspector]
	public int seaCount;  // the enemies still standing, those not yet made included
	[HideInInspector]
	public bool isSuccess = false, isSetComplete = false, isGameOver = false;
	[HideInInspector]
	public float startTime, endTime;  // real time, as the pause time is
	[HideInInspector]
	public NPCDefense npcDefense;
	[HideInInspector]
	public NPCSnipe snipeControl;
	[HideInInspector]
	public BossControl bossControl;
	[HideInInspector]
	public AIControl aiGunLead, aiMissileLead, aiFireLead;

	// Where the AI are made, in world units: the player's robot starts at the origin facing +z.
	public float aiDistance;  // the enemies stand this far ahead, in a fan
	public float aiAngle;     // degrees between two enemies of the fan
	public Vector3 leadPosition, defensePosition, snipePosition, bossPosition;
	bool isLeadLevel = false;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	void Start()
	{
		Time.timeScale = 1;
		UIPlayPause.pauseTime = 0;
		LevelStruct level = LevelData.getLevelData(GameData.currentPlayerLevel.levelID);
		currentLevelMode = level.levelMode;
		RobotControl.instance.init();
		setSpecialEquip();

		isLeadLevel = GameData.currentPlayerLevel.levelID == 1 && GameData.isOverNewPlayerLeadFire == 0;
		if (isLeadLevel)
		{
			AILevelData.m_aiCount = 3;
			seaCount = 3;
			if (GameData.isOverNewPlayerLeadWalk == 1)
			{
				createNewAI();
			}
		}
		else
		{
			switch (currentLevelMode)
			{
				case LevelMode.Defense:
					npcDefense = (NPCDefense)createAI("NPCDefense", defensePosition);
					break;
				case LevelMode.Snipe:
					snipeControl = (NPCSnipe)createAI("NPCSnipe", snipePosition);
					aiCtrl.Add(snipeControl);
					break;
				case LevelMode.Boss:
					bossControl = (BossControl)createAI("Boss", bossPosition);
					break;
			}
			// The level's enemy count takes in the transport or the boss; the boss has its own bar and
			// arrow, so it stays out of aiCtrl.
			int boss = null != bossControl ? 1 : 0;
			int count = level.aiCount - aiCtrl.Count - boss;
			for (int i = 0; i < count; i++)
			{
				Vector3 position = Quaternion.Euler(0, (i - (count - 1) * 0.5f) * aiAngle, 0) * Vector3.forward * aiDistance;
				aiCtrl.Add(createAI("AIRobot", position));
			}
			seaCount = aiCtrl.Count + boss;
			AILevelData.m_aiCount = seaCount + (null != npcDefense ? 1 : 0);
		}

		startTime = Time.realtimeSinceStartup;
		GameData.startGameTime = Time.realtimeSinceStartup;
		UIPlay.instance.npcDefense = npcDefense;
		UIPlay.instance.snipeControl = snipeControl;
		UIPlay.instance.bossControl = bossControl;
		UIPlay.instance.init();

		switch (currentLevelMode)
		{
			case LevelMode.Defense:
				UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.DefenseLevel);
				break;
			case LevelMode.Snipe:
				UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.SnipeLevel);
				break;
			case LevelMode.Boss:
				UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.BossLevel);
				break;
		}
	}

	/// <summary>
	/// The reward (group 6) and experience (group 5) gear raise the level's gold and experience by
	/// their percentage.
	/// </summary>
	void setSpecialEquip()
	{
		UIPlaySuccess.addLevelRewardRatioNum = 0;
		UIPlaySuccess.addLevelExperienceRatioNum = 0;
		PlayerSpecialEquipStruct equip = GameData.currentPlayerSpecialEquip;
		if (null == equip || equip.buyState != 1)
		{
			return;
		}
		int effectTypeNum = SpecialEquipData.getSpecialEquipData(equip.specialEquipID).effectTypeNum;
		if (equip.groupID == 5)
		{
			UIPlaySuccess.addLevelExperienceRatioNum = effectTypeNum;
		}
		else if (equip.groupID == 6)
		{
			UIPlaySuccess.addLevelRewardRatioNum = effectTypeNum;
		}
	}

	AIControl createAI(string viewName, Vector3 position)
	{
		GameObject ai = (GameObject)Instantiate(Resources.Load(viewName));
		ai.transform.position = position;
		Vector3 toPlayer = RobotControl.instance.transform.position - position;
		toPlayer.y = 0;
		ai.transform.rotation = Quaternion.LookRotation(toPlayer);
		return ai.GetComponent<AIControl>();
	}

	/// <summary>
	/// Makes the next lesson enemy of level 1: the gun's, then the missile's, then the fire
	/// control's.
	/// </summary>
	public void createNewAI()
	{
		AIControl ai = createAI("AIRobot", leadPosition);
		ai.isLead = true;
		aiCtrl.Add(ai);
		if (null == aiGunLead)
		{
			aiGunLead = ai;
		}
		else if (null == aiMissileLead)
		{
			aiMissileLead = ai;
		}
		else
		{
			aiFireLead = ai;
		}
	}

	void Update()
	{
		if (!isLeadLevel || isGameOver)
		{
			return;
		}
		if (null != aiGunLead && null == aiMissileLead && GameData.isOverNewPlayerLeadGun == 1)
		{
			createNewAI();
		}
		else if (null != aiMissileLead && null == aiFireLead && GameData.isOverNewPlayerLeadMissile == 1)
		{
			createNewAI();
		}
	}

	public void aiDeath(AIControl ai)
	{
		if (ai == npcDefense)
		{
			setGameOver(false);
			return;
		}
		seaCount--;
		UIPlay.instance.setProgressSlider();
		if (ai == snipeControl || ai == bossControl || seaCount <= 0)
		{
			setGameOver(true);
		}
	}

	public void setGameOver(bool success)
	{
		if (isGameOver)
		{
			return;
		}
		isGameOver = true;
		isSuccess = success;
		endTime = Time.realtimeSinceStartup;
		RobotControl.instance.stopFireEmitter();
		setComplete();
	}

	/// <summary>
	/// While the pause screen is open the end waits (isSetComplete); its continue calls this again.
	/// </summary>
	public void setComplete()
	{
		isSetComplete = null != UIPlayPause.instanse;
		if (isSetComplete)
		{
			return;
		}
		UIPlay.instance.disableUI();
		UIPlay.instance.enabled = false;
		UIControlInPlay.instance.complete();
	}

	public void setPause()
	{
		Time.timeScale = 0;
		RobotControl.instance.stopFireEmitter();
		UIPlay.instance.enabled = false;
	}

	public void setContinue()
	{
		Time.timeScale = 1;
		UIPlay.instance.enabled = true;
		UIPlay.instance.enableUI();
	}

	public void reset()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void endGame()
	{
		Time.timeScale = 1;
		isGameOver = true;
	}
}
