/*
 * Drives the laser fire button: press to fire, release to stop. The bar always shows the magazine
 * level, and the button is disabled only while reloading. The laser guide step has no earlier step
 * it waits for: it starts on the first frame while it is unfinished and ends on a 15-second timer.
 */
using UnityEngine;

public class WeaponBtnLaser : WeaponSprite {
	private bool isButtonDown = false;
	private float onPressTime = 100000000f;
	private GameObject handHint;
	private bool isNewPlayerLead = false;
	
	void Awake () {
		UIEventListener.Get(thisButton.gameObject).onPress = emitLaser;
	}
	
	void Update () {
		//当前弹药容量和状态变更
		LoadTimeSprite.fillAmount = weaponEmitter.getCurrentMagazineCountRatio();
		if (weaponEmitter.currentState == WeaponState.RELOAD) {
			if (thisButton.isEnabled) {
				thisButton.isEnabled = false;
			}
		} else {
			if (!thisButton.isEnabled) {
				thisButton.isEnabled = true;
			}
		}

		// 新手引导发射激光
		if (GameData.isOverNewPlayerLeadLaser == 0 && !isNewPlayerLead) {
			newPlayerLeadLaser();
		}
	}
	
	/// <summary>
	/// Button 事件
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="press">If set to <c>true</c> press.</param>
	private void emitLaser(GameObject button, bool press) {
		Debug.LogError("===> WeaponBtnLaser emitLaser:");
		if (press) {
			RobotControl.instance.emitWeapon(weaponEmitter);
			try {
				AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
				jc.CallStatic("showKds", "native", 10);
			} catch {}
		} else {
			RobotControl.instance.stopEmitWeapon(weaponEmitter);
		}
	}
	
	public override void setBackground(string spriteName) {
		UISprite tmpSprite = transform.FindChild("Background").GetComponent<UISprite>();
		tmpSprite.spriteName = spriteName;
	}
	
	public void newPlayerLeadLaser() {
		isNewPlayerLead = true;

		UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.LaserFire);
        
        handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
        handHint.transform.parent = this.transform;
        handHint.transform.localScale = Vector3.one;
        handHint.transform.localPosition = new Vector3(0, 50, 0);
        handHint.transform.localEulerAngles = new Vector3(0, 0, 130);

        // Invoke looks the method up by this name, so a renamed OverNewPlayerLeadLaser would stop
        // the guide from ever ending.
        Invoke("OverNewPlayerLeadLaser", 15f);
	}

	public void OverNewPlayerLeadLaser() {
		if (GameData.isOverNewPlayerLeadLaser == 1)
			return;

		UIHintPanel.setDestroy();
        Destroy(handHint);
		GameData.setOverNewPlayerLeadLaser();
	}
}
