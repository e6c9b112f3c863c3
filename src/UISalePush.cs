/*
 * Shows a flash-sale offer over the win or fail screen, but only while a promotion is active;
 * otherwise it destroys itself in Awake. Exiting, or the Android back key, closes it and
 * re-enables the buttons of whichever result screen is open. The sale button loads Main with the
 * FlashSale UI. The panel also removes itself once neither result screen exists.
 */
using UnityEngine;

public class UISalePush : MonoBehaviour {
	
	public UIButton btnExit;
	public UIButton btnSale;

	private static UISalePush instance;
	public static UISalePush Instance {
		get {
			if(ReferenceEquals(instance, null))
				return null;
			
			return instance;
		}
	}
	
	void Awake () {

		if (!UISalesPromotion.isStartSalePromotion
		    || UISalesPromotion.isEndSalePromotion) {
			Destroy(gameObject);
			return;
		}

		instance = this;

		UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
		UIEventListener.Get(btnSale.gameObject).onClick += OnClickSale;
		
		UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnSale.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
	}

	void Update() {
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			OnClickExit(null);
		}
		
		// Both result screens clear their instance on destroy, so the panel does not outlive them.
		if (null == UIPlayFail.instance && null == UIPlaySuccess.instance) {
			instance = null;
			Destroy(gameObject);
		}
	}
	
	private void OnClickExit(GameObject button) {
		Destroy(instance.gameObject);
		instance = null;
		if (UIPlayFail.instance)
			UIPlayFail.instance.enableUI();
		if (UIPlaySuccess.instance) 
			UIPlaySuccess.instance.enabledUI();
	}
	
	private void OnClickSale(GameObject button) {
		Platform.HideFeatureView();
		GameData.gameUIName = UIName.FlashSale;
		
		Destroy(gameObject);
		if (UIPlayFail.instance) 
			Destroy(UIPlayFail.instance.gameObject);

		if (UIPlaySuccess.instance) 
			Destroy(UIPlaySuccess.instance.gameObject);
		
		// Detaches UIPlay from its parent before the scene change.
		UIPlay.instance.transform.parent = null;
		
		Application.LoadLevel("Main");
	}
}
