/*
 * Drives the missile button. Only a press fires, and a release does nothing. The bar shows reload
 * progress. The missile guide step starts after the gun step is done. Its hand hint appears four
 * seconds later, and the step ends when the guide's missile target (aiMissileLead) dies.
 */
using UnityEngine;

public class WeaponBtnMissile : WeaponSprite {
	
	private GameObject handHint;
	private bool isNewPlayerLead = false;
	
	void Awake(){
		UIEventListener.Get(thisButton.gameObject).onPress = OnPressMissile;
	}
	
	void Update () {
		LoadTimeSprite.fillAmount = weaponEmitter.getCurrentReloadRatio();
		// Update only ever turns the button off; turning it on is left to isEnabelMissileEmitter.
		if (weaponEmitter.currentState == WeaponState.RELOAD) {
			if (thisButton.isEnabled == true) {
				thisButton.isEnabled = false;
			}
		}

		// new player lead
		if (GameData.isOverNewPlayerLeadMissile == 0 && !isNewPlayerLead && GameData.isOverNewPlayerLeadGun == 1) {
			newPlayerLeadMissile();
		}
		if (GameData.isOverNewPlayerLeadMissile == 0 && isNewPlayerLead && null != GameController.instance.aiMissileLead && GameController.instance.aiMissileLead.hasDeath) {
			OverNewPlayerLeadMissile();
		}
	}
	
	/// <summary>
	/// Ignored while reloading, so callers cannot turn the button on in the middle of a reload.
	/// </summary>
	public override void isEnabelMissileEmitter(bool flag=false){
		if(weaponEmitter.currentState != WeaponState.RELOAD){
			thisButton.isEnabled = flag;
		}
	}
	
	/// <summary>
	/// 导弹开火
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="press">If set to <c>true</c> press.</param>
	private void OnPressMissile(GameObject button, bool press) {
		Debug.LogError("===> WeaponBtnMissile OnPressMissile:");
		if (GameData.isOverNewPlayerLeadWalk == 0 || GameData.isOverNewPlayerLeadRotate == 0)
			return;
		
		if (press) {
			RobotControl.instance.emitWeapon(weaponEmitter);
			try {
				AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
				jc.CallStatic("showKds", "native", 10);
			} catch {}
		}
	}
	
	public override void setBackground(string spriteName){
		UISprite tmpSprite = transform.FindChild("Background").GetComponent<UISprite>();
		tmpSprite.spriteName = spriteName;
	}

	public void newPlayerLeadMissile() {
		isNewPlayerLead = true;

		UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.MissileFire);

		Invoke("showHint", 4f);
	}

	private void showHint() {
		handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
		handHint.transform.parent = this.transform;
		handHint.transform.localScale = Vector3.one;
		handHint.transform.localPosition = new Vector3(0, 50, 0);
		handHint.transform.localEulerAngles = new Vector3(0, 0, 130);
	}

	public void OverNewPlayerLeadMissile() {
		if (GameData.isOverNewPlayerLeadMissile == 1)
			return;
		
		UIHintPanel.setDestroy();
		// Cancels a pending showHint; without this, a guide that ends within four seconds would
		// still create a hand hint that is never destroyed.
		CancelInvoke("showHint");
		Destroy(handHint);
		GameData.setOverNewPlayerLeadMissile();
	}
}
