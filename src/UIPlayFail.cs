/*
 * Shows the level-failed panel: Awake wires the back and retry buttons, each of which also plays
 * the button sound. It then computes the played time, plays the lose sound a frame later and fills
 * the three goal labels from the current level's data. It records the failure in GameData and
 * analytics, then after a frame may show a sale push and, on Android, the feature view. Back ends
 * the game and loads the Main scene. Retry goes through an Android Java call and ends in
 * EvlalioFailReset, which resets the game and destroys the panel.
 */
using UnityEngine;
using System.Collections;

public class UIPlayFail : MonoBehaviour {
	
	public UIButton btnBackRobots;
	public UIButton btnReset;
	
	public UILabel evaluateInfo_01;
	public UILabel evaluateInfo_02;
	public UILabel evaluateInfo_03;
	
	public static UIPlayFail instance;
	
	public float playGameTime;
	
	public bool isShowFullScrenSmall;
	
	public bool isShowFeatureView; //显示FeatureView应用推荐。
	
	private GameObject uiShowFullScreenSmall;
	
	private GameObject handHint;
	
	void Awake()
	{
		UIEventListener.Get(btnReset.gameObject).onClick += OnClickReset;
		UIEventListener.Get(btnBackRobots.gameObject).onClick += OnClickBackRobots;
		
		UIEventListener.Get(btnReset.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnBackRobots.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		
		instance = this;
		
		// Played time is the game span minus the static real-time total that UIPlayPause adds on
		// each continue; for example, a 90 s span with 15 s paused gives 75.
		playGameTime = GameController.instance.endTime - GameController.instance.startTime;
		playGameTime -= UIPlayPause.pauseTime;
		
		
		StartCoroutine(playSoundLose());
		
		init();
		
		
		
		// On a new player's first game the hand hint takes over, since newPlayerLead disables both
		// buttons.
		if(GameData.isOverNewPlayerLeadEnterGame == 0)
		{
			newPlayerLead();
		}
	}
	
	IEnumerator playSoundLose()
	{
		yield return new WaitForEndOfFrame();
		SingletonDontDestroy<PlaySoundControl>.Instance.PlaySound(SoundID.UI_Lose, true);
	}
	
	void OnDestroy ()
	{
		instance = null;
	}
	
	void init () 
	{
		LevelStruct levelStruct = LevelData.getLevelData( GameData.currentPlayerLevel.levelID );
		
		string strInfo = "1:完成关卡.";
		evaluateInfo_01.text = strInfo;
		
		// getEvaluateInfo overwrites strInfo in every branch, so the first label's text does not
		// carry over; type 1 with 60 gives "60 秒内完成关卡." and the label reads "2:60 秒内完成关卡.".
		getEvaluateInfo(ref strInfo,levelStruct.evaluateOneType,levelStruct.evaluateOneNum);
		
		strInfo = "2:"+strInfo;
		evaluateInfo_02.text = strInfo;
		
		getEvaluateInfo(ref strInfo,levelStruct.evaluateTwoType,levelStruct.evaluateTwoNum);
		
		strInfo = "3:"+strInfo;
		// An unknown goal type yields an empty string, so this label shows only "3:".
		evaluateInfo_03.text = strInfo;
		
		StartCoroutine(showFullScreenSmall());
	
		GameData.setGameFail();
		
		
		FlurryRecordControl.FlurryRecord(FlurryTitleID.Level , 4 , GameData.currentPlayerLevel.levelID);
		
		Debug.LogError("===> UIPlayFail init:");
		// Any exception from the Android Java call is swallowed, so the panel still opens where
		// the class is not available.
		try
		{
		AndroidJavaClass jt = new AndroidJavaClass("com.kdivs.KdTool");
		jt.CallStatic("showKds","native" ,9);
		}
		catch{}
	}
	
	
	IEnumerator showFullScreenSmall()
	{
		yield return new WaitForEndOfFrame();
		
		UISalesPromotion.Init();
		// During an active promotion lastTimeGameResult flips between 0 and 1, so the sale push
		// and the button lock appear on every other failure; outside a promotion it is set back to
		// 0.
		if(UISalesPromotion.isStartSalePromotion && !UISalesPromotion.isEndSalePromotion)
		{
			if(GameData.lastTimeGameResult == 0)
			{
				UIControlLevel.instance.createSalePush();
				GameData.setLastTimeGameResult(1);
				
				disableUI();
			}
			else
			{
				GameData.setLastTimeGameResult(0);
			}
		}
		else 
		{
			GameData.setLastTimeGameResult(0);
		}
		
        if(Application.platform == RuntimePlatform.Android)
		{
			// Measured in real time, so neither pauses nor the time scale affect it.
			float time = Time.realtimeSinceStartup - GameData.startGameTime;

			GameData.timeShowFullScreenSmall += time;
			Platform.ShowFeatureView();
		}
	}
	
	void Update () 
	{
		// Clearing the flag after destroying the small screen keeps this from repeating on later
		// frames.
		if(Application.platform == RuntimePlatform.Android && isShowFullScrenSmall)
		{
			enableUI();
			Destroy(uiShowFullScreenSmall.gameObject);
			
			isShowFullScrenSmall = false;
		}
	}
	
	/// <summary>
	/// Maps a goal type code to its text: 1 is a time limit in seconds, 2 core robot health
	/// percent, 3 health, 4 robots destroyed; any other code gives an empty string.
	/// </summary>
	void getEvaluateInfo(ref string strInfo , int evaluateType , int evaluateNum)
	{
		switch (evaluateType) 
		{
			case 1:
				strInfo = evaluateNum+" 秒内完成关卡.";
				break;
			case 2:
				strInfo = "核心机器人拥有超过 "+evaluateNum+"% 生命值.";
				break;
			case 3:
				strInfo = "有超过 "+evaluateNum+" 生命值.";
				break;
			case 4:
				strInfo = "摧毁超过 "+evaluateNum+" 机器人.";
				break;
			default: strInfo = string.Empty;
				break;
		}
	}
	
	
	void OnClickBackRobots(GameObject button)
	{
		Platform.HideFeatureView();
		GameData.gameUIName = UIName.Robots;
		
		// Destroy is deferred to the end of the frame, so endGame and the scene load below still
		// run.
		Destroy(gameObject);
		GameController.instance.endGame();
		
		Application.LoadLevel("Main");
	}
	
	void OnClickReset(GameObject button)
	{
		Debug.Log("====> UIPlayPause.OnClickReset=="+name);
		
		// When getBlack returns 0, retry happens at once. Otherwise a video is requested, and the
		// string names this object, the callback method and its argument. If the Java class,
		// getBlack or that request throws, retry happens directly.
		AndroidJavaClass jt = null;
		int black = 0;
		try { jt = new AndroidJavaClass("com.kdivs.KdTool"); black = jt.CallStatic<int>("getBlack"); } catch {}
		if(black == 0)
		{
			EvlalioFailReset("failreset");
		}else
		{
			try{
				jt.CallStatic("showKds","video" , 4,name+",EvlalioFailReset,failreset");
			}
			catch{
				EvlalioFailReset("failreset");
			}
		}
	}
	
	
	
	public void disableUI()
	{
		btnBackRobots.isEnabled = false;
		btnReset.isEnabled = false;
	}
	
	public void enableUI()
	{
		btnBackRobots.isEnabled = true;
		btnReset.isEnabled = true;
	}
	public void newPlayerLead()
	{
		handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
		handHint.transform.parent = transform;
		handHint.transform.localScale = Vector3.one;
		// Parenting first makes the position local to this panel, placing the hint 60 units right
		// of and 24 below the retry button.
		handHint.transform.localPosition = btnReset.transform.localPosition+new Vector3(60,-24,0);
		handHint.transform.localEulerAngles = Vector3.zero;
		
		btnBackRobots.isEnabled = false;
		btnReset.isEnabled = false;
	}
	 
	//返回结果
	public void EvlalioFailReset(string result)
	{
		// Only the "failreset" result resets the game; any other string leaves the panel open.
		if(result.Equals("failreset")){
			Platform.HideFeatureView();
			GameController.instance.reset();
	
			Destroy(gameObject);
		}
	}
}
