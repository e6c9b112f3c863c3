/*
 * Base for the weapon buttons, holding the button, its sprites and the emitter, with virtual hooks
 * that subclasses override. setWeaponEmitter must be called before a subclass's Update runs, since
 * each one reads weaponEmitter every frame.
 */
using UnityEngine;

public class WeaponSprite : MonoBehaviour {
	
	public UIButton thisButton;
	public UISprite CurrentNumSprite;
	public UISprite LoadTimeSprite;
	protected WeaponEmitter weaponEmitter;
	
	public void setWeaponEmitter(WeaponEmitter _weaponEmitter) {
		weaponEmitter = _weaponEmitter;
	}
	
	public virtual void setBackground(string spriteName) {
		
	}

	public virtual void isEnabelMissileEmitter(bool flag=false){
	}
}
