/*
 * Root of the in-play UI, reached through a static instance set in Awake and cleared in OnDestroy.
 * complete and pause build result or pause panels through NewGameObject and parent them here,
 * while reset only calls play, which is empty.
 */
using UnityEngine;
/**
 * ui 控件 显示界面控件管理
 * 
 */
public class UIControlInPlay : MonoBehaviour {
	
	public static UIControlInPlay instance ;

	
	void Awake () {
		instance = this ;
	}
	
	void OnDestroy () {
		instance = null ;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void complete () {
		if( GameController.instance.isSuccess ){
			// Checking the panel's static instance keeps repeated calls from building a second
			// copy.
			if( UIPlaySuccess.instance == null ){
                GameObject uiPlaySuccess = SingletonDontDestroy<NewGameObject>.Instance.createUIPlaySuccess();
				uiPlaySuccess.transform.parent = transform ;
				// Reparenting can leave an odd local scale, so it is forced back to one.
				uiPlaySuccess.transform.localScale = Vector3.one ;
			}
		}else {
			if( UIPlayFail.instance == null ){
                GameObject uiPlayFail = SingletonDontDestroy<NewGameObject>.Instance.createUIPlayFail();
				uiPlayFail.transform.parent = transform ;
				uiPlayFail.transform.localScale = Vector3.one ;
			}
		}
	}
	
	public void pause() {
		if( UIPlayPause.instanse == null ){
            GameObject uiPlayPause = SingletonDontDestroy<NewGameObject>.Instance.createUIPlayPause();
			uiPlayPause.transform.parent = transform ;
			uiPlayPause.transform.localScale = Vector3.one ;
		}
	}
	
	public void play () {
	}
	
	public void reset () {
		play() ;
	}
}
