/*
 * Shows the pause panel: Awake wires its six buttons, each also playing the button sound, records
 * the real time it opened and loads the screen-sensitivity slider and music and sound icons.
 * Continue (also bound to exit) saves the sensitivity, resumes the game and adds the paused
 * seconds to the static pauseTime. Finish ends the game and loads the Main scene on the Levels
 * screen. Reset goes through an Android Java call and ends in EvlalioPauseReset.
 */
using UnityEngine;

public class UIPlayPause : MonoBehaviour{
	
	public UIButton btnContinue;
	public UIButton btnFinish;
	public UIButton btnReset;
	public UIButton btnExit;
	public UIButton btnMusic;
	public UIButton btnSound;
	
	public UILabel evaluateInfo_01;
	public UILabel evaluateInfo_02;
	public UILabel evaluateInfo_03;
	
	public UISlider sliderScreen;
	
	
	/// <summary>
	/// Real time when this panel opened, used to measure the length of this pause.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Static total of paused real seconds across pauses; UIPlayFail subtracts it from the played
	/// time.
	/// </summary>
	public static float pauseTime;
	
	public static UIPlayPause instanse;
	
	//===================ui  参
	[HideInInspector]
	public int isOverNewPlayerLead;
	
	void Awake()
	{
		UIEventListener.Get(btnContinue.gameObject).onClick += OnClickContinue;
		UIEventListener.Get(btnExit.gameObject).onClick += OnClickContinue;
		UIEventListener.Get(btnFinish.gameObject).onClick += OnClickFinish;
		UIEventListener.Get(btnReset.gameObject).onClick += OnClickReset;
		UIEventListener.Get(btnMusic.gameObject).onClick += OnClickMusic;
		UIEventListener.Get(btnSound.gameObject).onClick += OnClickSound;
		
		UIEventListener.Get(btnContinue.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnFinish.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnReset.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnMusic.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnSound.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		
		startTime = Time.realtimeSinceStartup;
		
		instanse = this;
		
		// The slider starts at the stored screen sensitivity and is written back on continue,
		// finish and reset.
		sliderScreen.value = GameData.screenSensitivityRatio;
		
		setSound();
		Platform.ShowFeatureView();
		
		FlurryRecordControl.FlurryRecord(FlurryTitleID.Level , 5 , GameData.currentPlayerLevel.levelID);
		
		if(GameData.isOverNewPlayerLeadEnterGame == 0)
		{
			newPlayerLead();
		}
	}
	
 	 
	
	void OnDestroy ()
	{
		instanse = null;
		
		
	}
	
	void OnClickContinue(GameObject button)
	{
		GameData.setScreenSensitivityRatio(sliderScreen.value);
		GameController.instance.setContinue();
		Platform.HideFeatureView();
		
		// realtimeSinceStartup ignores the time scale, so a pause opened at 100.0 and continued at
		// 112.5 adds 12.5.
		pauseTime += Time.realtimeSinceStartup - startTime;
		
		Destroy(gameObject);
		// Cleared here because OnDestroy runs only after the deferred destroy.
		instanse = null;
		 
		// A completion flagged while paused is applied only after the game resumes.
		if(GameController.instance.isSetComplete)
		{
			GameController.instance.setComplete();
		}
	}
	
	void OnClickFinish(GameObject button)
	{
		GameData.setScreenSensitivityRatio(sliderScreen.value);
		Platform.HideFeatureView();
		
		GameData.gameUIName = UIName.Levels;
		
		Destroy(gameObject);
		GameController.instance.endGame();
		
		Application.LoadLevel("Main");
	}
	
	void OnClickReset(GameObject button)
	{
		Debug.Log("====> UIPlayPause.OnClickReset=="+name);
	
		// One try covers all the Android calls: if the Java class, getBlack or the video request
		// throws, the reset runs directly, and when getBlack returns 0 it runs at once.
		try{
		AndroidJavaClass jt = new AndroidJavaClass("com.kdivs.KdTool");  
		int black = jt.CallStatic<int>("getBlack");
		if(black == 0)
		{
			EvlalioPauseReset("reset");
		}else
		{
			 	// The string gives this object's name, the callback method and its argument.
			 	jt.CallStatic("showKds","video" , 4,name+",EvlalioPauseReset,reset");
		}
		}
		catch{
				EvlalioPauseReset("reset");
			}
	}
	
	void OnClickMusic(GameObject button)
	{
		if(GameData.isMusicOpen)
		{
			GameData.CloseMusic();
		}
		else
		{
			GameData.OpenMusic();
		}
		
		setSound();
	}
	
	void OnClickSound(GameObject button)
	{
		if(GameData.isSoundOpen)
		{
			GameData.CloseSound();
		}
		else
		{
			GameData.OpenSound();
		}
		
		setSound();
	}
	
	void setSound()
	{
		// Each toggle's icon is the first UISprite under its button, set to the Kai or Guan sprite
		// from the current flag.
		UISprite sprite = btnMusic.transform.GetComponentInChildren<UISprite>();
		if(GameData.isMusicOpen)
		{
			sprite.spriteName = "Music_Kai";
		}
		else
		{
			sprite.spriteName = "Music_Guan";
		}
		
		sprite = btnSound.transform.GetComponentInChildren<UISprite>();
		if(GameData.isSoundOpen)
		{
			sprite.spriteName = "Sound_Kai";
		}
		else
		{
			sprite.spriteName = "Sound_Guan";
		}
	}
	public void newPlayerLead()
	{
		// During the new-player lead only continue and exit stay usable.
		btnReset.isEnabled = false;
		btnFinish.isEnabled = false;
	}
	
	public void EvlalioPauseReset(string reset)
	{
		// Only "reset" triggers; the sensitivity is saved before the game resets.
		if(reset.Equals("reset")){
			Platform.HideFeatureView();
			GameData.setScreenSensitivityRatio(sliderScreen.value);
			GameController.instance.reset();
			Destroy(gameObject);
		}
	}
}
