/*
 * Each frame while play is active, fills the reload sprite with fly cooldown progress and enables
 * the button only once timeFlyReload exceeds flyCDTime.
 */
using UnityEngine;

public class FlyReloadControl : MonoBehaviour {

	public UISprite spriteReloadTime ;
	public  UIButton thisButton ;
	// Update is called once per frame
	void Update () {
        if (!UIPlay.instance.enabled)
        {
            return;
        }

		if( RobotControl.instance.timeFlyReload > RobotControl.instance.flyCDTime ){
			spriteReloadTime.fillAmount = 1 ;
			if( thisButton.isEnabled == false ){
				thisButton.isEnabled = true ;
			}

		}
		else{
			// Fill grows from 0 toward 1, e.g. 1.5 of 3 seconds gives 0.5.
			spriteReloadTime.fillAmount =RobotControl.instance.timeFlyReload / RobotControl.instance.flyCDTime ;
			if( thisButton.isEnabled == true ){
				thisButton.isEnabled = false ;
			}
		}
	}
}
