/*
 * Shows the level-complete screen: it scores up to three stars, pays out gold and experience,
 * unlocks the next level and updates task and chapter progress. Awake computes the play time, then
 * calls init, which does all the scoring and saving, then starts startWin. startWin plays an
 * optional level-up banner and hands off to starGradeShow, which reveals the stars and then calls
 * showFullScrenSmall to choose between a promotion, a full-screen panel or a feature view. Buttons
 * stay disabled during the new-player guide and while a panel is up, and are re-enabled by
 * showFullScrenSmall, Update or UISalePush.
 */
using UnityEngine;
using System.Collections;

public class UIPlaySuccess : MonoBehaviour {
	
	public UIButton btnBackRobots;
	public UIButton btnReset;
	public UIButton btnNextLevel;
	public UISprite[] starGrade;
	public UILabel[] labelPlayInfo;
	public UISprite[] evaluateState;
	public UISprite winTitle;
	public UILabel winTitleLabel;
	public UILabel goldLabel;
	public UILabel expLabel;
	public UISprite wingLeftSprite;
	public UISprite wingRightSprite;
	
	public static UIPlaySuccess instance;

	/// <summary>
	/// Seconds of actual play (end minus start minus paused time), compared against time-based star
	/// goals in getEvaluateInfo.
	/// </summary>
	public float playGameTime = 0f;
	public float useBlood = 0f;
	public int seaAiNum;
	/// <summary>
	/// Percentage bonuses set from outside before this screen opens; OnDestroy resets both to 0, so
	/// each one applies to a single success screen only.
	/// </summary>
	public static int addLevelExperienceRatioNum = 0;
	public static int addLevelRewardRatioNum = 0;

	public bool isShowFullScrenSmall = false;
	private GameObject uiShowFullScreenSmall;
	public bool isShowFeatureView = false;

	//发手
	public Vector3 handHintPosition;
	public Vector3 handHintEulerAngles;    
	private GameObject handHint;

	public static int STAR_NUMBER = 3;
	/// <summary>
	/// Stars earned this run, always 1 to 3: one for finishing the level, plus one for each bonus
	/// goal met now or earned on an earlier run.
	/// </summary>
	private int nGrade = 1;
	/// <summary>
	/// Player grade before this run's experience is added; startWin compares it with the new grade
	/// to detect a level-up.
	/// </summary>
	private int currentGradeNum;
	
	public bool isNewPlayerLead = false;

	void Awake() {
		instance = this;
		
		UIEventListener.Get(btnBackRobots.gameObject).onClick += OnClickBack;
		UIEventListener.Get(btnReset.gameObject).onClick += OnClickContinue;
		UIEventListener.Get(btnNextLevel.gameObject).onClick += OnClickNextLevel;
		
		UIEventListener.Get(btnBackRobots.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnReset.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnNextLevel.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

		// These values must be set before init, because getEvaluateInfo reads playGameTime and
		// seaAiNum.
		playGameTime = GameController.instance.endTime - GameController.instance.startTime;
		playGameTime = playGameTime - UIPlayPause.pauseTime;
		seaAiNum = GameController.instance.seaCount;

		// init must run before startWin, since startWin relies on currentGradeNum and
		// starGradeShow relies on the nGrade that init computes.
		init();

		StartCoroutine(startWin());
	}

	IEnumerator startWin() {
		SingletonDontDestroy<PlaySoundControl>.Instance.PlaySound(SoundID.UI_Win, true);
        
        // On level 1 the guide enables only the back button; if the rate prompt has not run yet,
        // disableUI turns that button off too, until showFullScrenSmall re-enables everything.
        if (GameData.currentPlayerLevel.levelID == 1 && GameData.isOverNewPlayerLeadWeaponBuy == 0) {
            newPlayerLead();
            if (GameData.isOverShowRate == 0) {
                disableUI();
            }
        }
        if (GameData.currentPlayerLevel.levelID == 2 && GameData.isOverNewPlayerLeadRobotBuy == 0) {
            newPlayerLead();
        }

		winTitleLabel.text = string.Empty;
		
		// Runs after init has already added the experience, so gradeNum here is the new grade.
		int needExperience = LevelExperience.getLevelExperienceData(GameData.gradeNum + 1).experienceNum;

		foreach (UISprite tmpObj in starGrade) {
			tmpObj.gameObject.SetActive(false);
		}

		// A level-up happened in init. The label shows three one-second phases (experience, "升级",
		// then the new grade) before the title comes back.
		if (currentGradeNum < GameData.gradeNum) {
			winTitle.gameObject.SetActive(false);
			
			for (float t = 0; t < 3; t += Time.deltaTime) {
				if (t < 1) winTitleLabel.text = "经验值 " + needExperience + "/" + needExperience;
				else if (t < 2) winTitleLabel.text = "升级";
				else if (t < 3) winTitleLabel.text = "等级 " + GameData.gradeNum;
				
				yield return null;
			}
			
			winTitleLabel.text = string.Empty;
			
			winTitleLabel.gameObject.SetActive(false);
			winTitle.gameObject.SetActive(true);
		}
		
		StartCoroutine(starGradeShow());
	}
	
	/// <summary>
	/// Every star object becomes visible, whatever the score; init has already given the unearned
	/// ones the empty base sprites. Star 1 appears after 0.25 s and star 2 after 0.5 s, and after
	/// 0.6 s the panel logic runs.
	/// </summary>
	IEnumerator starGradeShow () {
		float currentTime = 0;
		
		starGrade[0].gameObject.SetActive(true);

        SingletonDontDestroy<PlaySoundControl>.Instance.UIStarsPlaySound(nGrade);
        
        while(true) {
            if(currentTime > 0.25f) {
                starGrade[1].gameObject.SetActive(true);
            }
            if(currentTime > 0.5f) {
                starGrade[2].gameObject.SetActive(true);
            }
            if(currentTime > 0.6f) {
                break;
            }
            currentTime += Time.deltaTime;
            yield return new WaitForSeconds(0f);
        }

		showFullScrenSmall();
	}

	public void showFullScrenSmall() {
		Debug.Log("====> UIPlaySuccess.showFullScrenSmall");
		// The first win on level 1 uses up the rate step: it is marked as shown and the buttons
		// are turned back on, with no panel.
		if (GameData.currentPlayerLevel.levelID == 1 && (GameData.isOverShowRate == 0)) {
			Debug.Log("====> UIPlaySuccess.showFullScrenSmall1111");
			GameData.setOverShowRate();
			enabledUI();
		} else {
			Debug.Log("====> UIPlaySuccess.showFullScrenSmall2222");
			// Time since GameData.startGameTime builds up across wins; once the total reaches 60 a
			// full-screen panel is shown and the counter goes back to 0.
			float currentTime = Time.realtimeSinceStartup - GameData.startGameTime;
			GameData.timeShowFullScreenSmall += currentTime;
			
			// From the fifth win on, no panel or feature view is shown here. If a promotion is
			// running, the buttons are enabled and GameData.setGameFail is called.
			if (GameData.victorySuccessCount >= 5) {
				// 显示促销标签 和 显示限时抢购按钮
				UISalesPromotion.Init();
				if (!UISalesPromotion.isEndSalePromotion
				    && UISalesPromotion.isStartSalePromotion) {
					enabledUI();
					GameData.setGameFail();
				}
				return;
			}
			
			// 显示全屏小广告
			if (GameData.timeShowFullScreenSmall >= 60) {
				FlurryRecordControl.FlurryRecord(FlurryTitleID.View, 2, 0);
				uiShowFullScreenSmall = SingletonDontDestroy<NewGameObject>.Instance.createUIShowFullScreenSmall();
				// Uses plain assignment, so this replaces any click handler on the back sprite;
				// the flag it sets is handled in Update.
				UIEventListener.Get(uiShowFullScreenSmall.GetComponent<UIShowFullScreenSmall>().spriteBack.gameObject).onClick = delegate { isShowFullScrenSmall = true; };
				GameData.timeShowFullScreenSmall = 0;
			} else {
				Platform.ShowFeatureView();
				// Lets the three button handlers know they must hide the feature view before they
				// leave.
				isShowFeatureView = true;
			}
		}
	}

	private void init() {
		string strInfo = string.Empty; 

		LevelStruct tmpLevelStruct = LevelData.getLevelData(GameData.currentPlayerLevel.levelID);

        //新手引导状态--结束
        if (GameData.currentPlayerLevel.levelID == 1 && GameData.isOverNewPlayerLeadEnterGame == 0) {
            GameData.setOverNewPlayerLeadEnterGame();
        }
        if (GameData.currentPlayerLevel.levelID == 2 && GameData.isOverNewPlayerLeadEnterLevelTwo == 0) {
            GameData.setOverNewPlayerLeadEnterLevelTwo();
        }   

		strInfo = "1:完成关卡";
		labelPlayInfo[0].text = strInfo;
		
		// 获取评价2的信息
		bool isGetStarSecond = getEvaluateInfo(ref strInfo, tmpLevelStruct.evaluateOneType, tmpLevelStruct.evaluateOneNum);
		if (GameData.currentPlayerLevel.isGetStarSecond == 0) {
			if (isGetStarSecond) {
				PlayerLevelData.gainStarSecond(GameData.currentPlayerLevel);
			}
		} else {
			isGetStarSecond = true;
		}
		
		strInfo = "2:" + strInfo;
		labelPlayInfo[1].text = strInfo;
		if (isGetStarSecond) {
			nGrade++;
		} else {
			// A goal that was not met gets the "NULL" sprite in place of its state icon.
			evaluateState[1].spriteName = "NULL";
		}
		
		// 获取评价3的信息
		bool isGetStarThird = getEvaluateInfo(ref strInfo, tmpLevelStruct.evaluateTwoType, tmpLevelStruct.evaluateTwoNum);
		if (GameData.currentPlayerLevel.isGetStarThird == 0) {
			if (isGetStarThird) {
				PlayerLevelData.gainStarThird(GameData.currentPlayerLevel);
			}
		} else {
			isGetStarThird = true;
		}
		
		strInfo = "3:" + strInfo;
		labelPlayInfo[2].text = strInfo;
		if (isGetStarThird) {
			nGrade++;
		} else {
			evaluateState[2].spriteName = "NULL";
		}
		
		
		// 获得奖励金币
		int addGoldNum = (int)(tmpLevelStruct.rewardGoldNum * (1 + addLevelRewardRatioNum * 0.01f));
		GameData.AddGold(addGoldNum);
		goldLabel.text = string.Empty + addGoldNum;
		
		// 获得经验
		int addLevelExperienceNum = (int)(tmpLevelStruct.baseExperienceNum * (1 + addLevelExperienceRatioNum * 0.01f));
		currentGradeNum = GameData.gradeNum;
		GameData.AddExperience(addLevelExperienceNum);
		expLabel.text = string.Empty + addLevelExperienceNum;

		// 获得星星数目
		PlayerLevelData.AddGrade(GameData.currentPlayerLevel, nGrade);
		
		// 创建UI中的星星
		int i = 0;
		// Earned stars get filled sprites and the rest get base sprites; index 2 is the large
		// star. With nGrade 2, indices 0 and 1 are "Star_Xiao" and index 2 is "Star_Da_DiBan".
		for (; i < nGrade; i++) { 
			if (i == 2) {
				starGrade[i].spriteName = "Star_Da";
			} else {
				starGrade[i].spriteName = "Star_Xiao";
			}
		} 
		for (; i < STAR_NUMBER; i++) {
			if (i == 2) {
				starGrade[i].spriteName = "Star_Da_DiBan";
			} else {
				starGrade[i].spriteName = "Star_Xiao_DiaBan";
			}
		}



		// 解锁下一关卡
		PlayerLevelStruct tmpPlayerLevelData = PlayerLevelData.getPlayerLevelData(GameData.currentPlayerLevel.levelID + 1);
		// getPlayerLevelData gives null after the last level, so nothing is unlocked.
		if(tmpPlayerLevelData != null) {
			PlayerLevelData.unLockLevel(tmpPlayerLevelData, 1);
		}
		
		// 更新关卡的任务
		TaskControl.setOverLevelNum(TaskControl.overLevelNum + 1);
		// Only these four modes have their own counters; any other mode only adds to overLevelNum.
		switch(GameController.instance.currentLevelMode){
		        case LevelMode.WipeOut:
		                TaskControl.setOverWipeOutNum(TaskControl.overWipeOutNum + 1);
		                break;
		        case LevelMode.Defense:
		                TaskControl.setOverDefenseNum(TaskControl.overDefenseNum + 1);
		                break;
		        case LevelMode.Snipe:
		                TaskControl.setOverSnipeNum(TaskControl.overSnipeNum + 1);
		                break;
		        case LevelMode.Boss:
		                TaskControl.setOverBossNum(TaskControl.overBossNum + 1);
		                break;
		}
		
		GameData.setLastTimeGameResult(1);//胜利
		GameData.setGameSucccess();
		// Every fifth level (5, 10, 15, ...) advances the chapter, on its first clear only.
		if (GameData.currentPlayerLevel.levelID % 5 == 0 && GameData.currentChapterNum <= GameData.currentPlayerLevel.levelID / 5) {
			GameData.setCurrentChapterNum(GameData.currentChapterNum + 1);
		}

		FlurryRecordControl.FlurryRecord(FlurryTitleID.Level, 3, GameData.currentPlayerLevel.levelID);
		FlurryRecordControl.FlurryRecord(FlurryTitleID.PlayerLevel, 0, GameData.gradeNum);
		// Maps nGrade 1 to 3 onto enum values 0 to 2.
		FlurryStarsNameID starName = (FlurryStarsNameID)(nGrade-1);
		FlurryRecordControl.FlurryRecord(FlurryTitleID.Stars, (int)starName, GameData.currentPlayerLevel.levelID);
		Debug.LogError("===> UIPlaySuccess init:");

		// Any exception from the Android Java call is swallowed, so init finishes even where that
		// class is not available.
		try {
			AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
			jc.CallStatic("showKds", "native", 9);
		} catch {}
	}
	
	void Update() {
		// The ad object made in showFullScrenSmall is removed here once its back is tapped. The
		// guide resumes if it was active, otherwise the buttons return.
		if (isShowFullScrenSmall) {
			Destroy(uiShowFullScreenSmall.gameObject);
			isShowFullScrenSmall = false;
			if (isNewPlayerLead)
				newPlayerLead ();
            else {
                enabledUI();
            }
		}
	}

	//获取评价信息
	bool getEvaluateInfo(ref string strInfo, int evaluateType, int evaluateNum) {
		bool isGetStarEvaluate = false;
		switch (evaluateType) {
		case 1: 
			strInfo = evaluateNum + " 秒内完成关卡.";
			if (playGameTime <= evaluateNum) {
				isGetStarEvaluate = true;
			}
			
			break;
		case 2:
			strInfo = "核心机器人拥有超过 " + evaluateNum + "% 生命值.";
			if (RobotControl.instance.currentBloodNum / RobotControl.instance.maxBloodNum > evaluateNum * 0.01f) {
				isGetStarEvaluate = true;
			}
			
			break;
		case 3:
			strInfo = "有超过 " + evaluateNum + " 生命值."; 
			if (GameController.instance.npcDefense.currentBloodNum / GameController.instance.npcDefense.maxBloodNum > evaluateNum * 0.01f) {
				isGetStarEvaluate = true;
			}
			
			break;
		case 4:
			strInfo = "摧毁超过 " + evaluateNum + " 个机器人."; 
			if (seaAiNum >= evaluateNum) {
				isGetStarEvaluate = true;
			}
			
			break;
		default:
			strInfo = string.Empty;
			break;
		}

		return isGetStarEvaluate;
	}

	/// <summary>
	/// Clearing instance lets UISalePush see that this screen is gone.
	/// </summary>
	void OnDestroy() {
		addLevelExperienceRatioNum = 0;
		addLevelRewardRatioNum = 0;
		instance = null;
	}

	private void OnClickBack(GameObject button) {
		
		if (isShowFeatureView)
			Platform.HideFeatureView();
		
		GameData.gameUIName = UIName.Robots;
		// Unity delays Destroy until the end of the frame, so endGame and the scene load below
		// still run.
		Destroy(gameObject);
		GameController.instance.endGame();
        if (GameData.isOverNewPlayerLeadWeaponBuy == 0) {
            FlurryRecordControl.FlurryRecord(FlurryTitleID.Guide, 9, 0);
        }
		Application.LoadLevel("Main");
	}
	
	private void OnClickContinue(GameObject button) {
		if (isShowFeatureView)
			Platform.HideFeatureView();

		// Restarts in the same scene instead of loading Main.
		GameController.instance.reset();
		Destroy(gameObject);
	}
	
	private void OnClickNextLevel(GameObject button) {
		if (isShowFeatureView)
			Platform.HideFeatureView();
		
		GameData.gameUIName = UIName.Levels;
		Destroy(gameObject);
		GameController.instance.endGame();
		Application.LoadLevel("Main");
	}
	
	/// <summary>
	/// Turns off every button except back and points the hand hint at back. The null check makes
	/// sure repeated calls from startWin and Update do not stack hints.
	/// </summary>
	public void newPlayerLead() {
        isNewPlayerLead = true;
        disableUI();

        btnBackRobots.isEnabled = true;

        if (null == handHint) {
            handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
            handHint.transform.parent = transform;
            handHint.transform.localScale = Vector3.one;
            handHint.transform.localPosition = btnBackRobots.transform.localPosition + new Vector3(60, -24, 0);
            handHint.transform.localEulerAngles = handHintEulerAngles;
        }
    }
	
	public void disableUI() {
		btnBackRobots.isEnabled = false;
		btnReset.isEnabled = false;
		btnNextLevel.isEnabled = false;
	}
	
	public void enabledUI() {
		btnBackRobots.isEnabled = true;
		btnReset.isEnabled = true;
		btnNextLevel.isEnabled = true;
	}
}
