/*
 * Drives the bullet fire button: holding it fires and releasing it stops. Its bar shows reload
 * progress while reloading and the magazine level otherwise. It also runs the gun step of the
 * new-player guide. That step starts once the walk and rotate steps are done and ends when the
 * guide's gun target (aiGunLead) dies.
 */
using UnityEngine;

public class WeaponBtnBullet : WeaponSprite {
	private GameObject handHint;
	private bool isNewPlayerLeadGun = false;
	
	void Awake () {
		// Uses assignment, so this replaces any other press handler on the button.
		UIEventListener.Get(thisButton.gameObject).onPress = emitBullet;
	}
	
	void Update () {
		if (weaponEmitter.currentState == WeaponState.RELOAD) {
			LoadTimeSprite.fillAmount = weaponEmitter.getCurrentReloadRatio();
		} else {
			LoadTimeSprite.fillAmount = weaponEmitter.getCurrentMagazineCountRatio();
		}

        // isNewPlayerLeadGun stops the hint from being created again on later frames, and
        // OverNewPlayerLeadGun sets the saved flag, which stops both checks.
        if (GameData.isOverNewPlayerLeadGun == 0 && !isNewPlayerLeadGun && 
            GameData.isOverNewPlayerLeadRotate == 1 && GameData.isOverNewPlayerLeadWalk == 1) {
            newPlayerLeadGun();
        }

        if (GameData.isOverNewPlayerLeadGun == 0 && isNewPlayerLeadGun && null != GameController.instance.aiGunLead && GameController.instance.aiGunLead.hasDeath) {
            OverNewPlayerLeadGun();
        }
	}
	
	/// <summary>
	/// Bullet点击触发事件
	/// </summary>
	/// <param name="button">Button.</param>
	/// <param name="press">If set to <c>true</c> press.</param>
	private void emitBullet(GameObject button, bool press) {
		Debug.LogError("===> WeaponBtnBullet emitBullet:");
		// Firing is ignored until the walk and rotate guide steps are done.
		if (GameData.isOverNewPlayerLeadWalk == 0 || GameData.isOverNewPlayerLeadRotate == 0)
			return;
		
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
    
    public void newPlayerLeadGun() {
        isNewPlayerLeadGun = true;

        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.GunFire);

        handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
        handHint.transform.parent = this.transform;
        handHint.transform.localScale = Vector3.one;
        handHint.transform.localPosition = new Vector3(0, 50, 0);
        handHint.transform.localEulerAngles = new Vector3(0, 0, 130);
    }
    
    public void OverNewPlayerLeadGun() {
        // Guards against a second cleanup if the flag is already saved.
        if (GameData.isOverNewPlayerLeadGun == 1)
            return;

        UIHintPanel.setDestroy();
        Destroy(handHint);
        GameData.setOverNewPlayerLeadGun();
    }
}
