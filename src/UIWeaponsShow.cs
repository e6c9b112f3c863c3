/*
 * Runs the weapon selection screen. It has three tabs (gun, laser, missile), each with a grid of
 * weapon buttons, a state button that buys, equips or opens upgrade for the selected weapon, and
 * arrow buttons that spring the scroll view by one cell. Awake wires every click handler and takes
 * the equipped weapon from GameData as the first selection. Start loads the three weapon lists and
 * starts a coroutine that waits one frame end before init fills every button and may start the
 * tutorial. Handlers share the selection in currentWeaponEmitterType, currentCheckedBtnWeapon,
 * currentWeaponNature and currentEquipmentState, and setBtnWeaponState must run after each
 * selection change so the state button acts on the right case. disableUI and enableUI block and
 * restore input while another panel is open, and the tutorial methods leave only the hinted button
 * enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 3个TabPage,枪装备，导弹装备，激光装备
 */
public class UIWeaponsShow : MonoBehaviour {	
	
	public UIButton btnGun; 			//枪按钮
	public UIButton btnLaser;			//激光按钮
	public UIButton btnMissle;			//导弹按钮
	public UIButton btnFront;			//前
	public UIButton btnNext;			//后
	public UIButton btnBack;			//返回
	public UIButton btnSetting;			//设置
	public UIButton btnWeaponState;     //装备的状态
	/// <summary>
	/// The weapon whose data is shown and which the state button acts on. It starts as the equipped
	/// weapon and changes on each weapon button click.
	/// </summary>
	private PlayerWeapon currentWeaponNature;		     
	
	public Transform gridGun;
	public Transform gridLaser;
	public Transform gridMissile;
	/// <summary>
	/// initUIInfo reads listGuns[i] for every button here, so each list needs at least as many
	/// entries as its matching button array.
	/// </summary>
	public UIButton[] btnGunWeapons; 	// 0-8, 8 type		    枪9个按钮
	public UIButton[] btnLaserWeapons;	// 0-7, 6 type		  激光8个按钮
	public UIButton[] btnMissileWeapons;// 0-7, 6 type		  导弹8个按钮
	/// <summary>
	/// The one button whose lockPicture sprite shows the selection highlight. setWeaponState sets
	/// it to the equipped weapon's button on the first fill, and OnClickWeapon moves it.
	/// </summary>
	private UIButton oldBtnWeapon;		// the old button		
	public UILabel lableWeaponInfo;		// 武器信息
	
	[HideInInspector]
	public List<PlayerWeapon> listGuns;
	[HideInInspector]
	public List<PlayerWeapon> listLasers;
	[HideInInspector]
	public List<PlayerWeapon> listMissiles;
	
	public Transform plane;				// new player.
	/// <summary>
	/// The tutorial hand pointer, parented under plane. It stays null unless a tutorial method has
	/// created it.
	/// </summary>
	private GameObject handHint;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so other code must check for null once this screen is
	/// gone.
	/// </summary>
	public static UIWeaponsShow instance;
	public WeaponDataShow weaponDataShow;
	public UIScrollView scrollView;
	
	/// <summary>
	/// Left scroll limit used by OnClickNext and scrollViewNext. ClickEmitter recomputes it for
	/// each tab.
	/// </summary>
	private float scrollViewLength; 
	
	[HideInInspector]
	public UIPlayerInfo uiPlayerInfo;
	
	public Transform weaponCenter;			//枪模型的中心
	/// <summary>
	/// True from newPlayerLeadWeaponBuy until overNewPlayerLeadWeaponBuy. While it is true,
	/// ClickEmitter and OnClickEmitter disable the UI again so that only the hinted button
	/// responds.
	/// </summary>
	private bool isStartNewPlayerLeadWeaponBuy;
	/// <summary>
	/// Recomputed by setBtnWeaponState. OnClickBtnWeaponState switches on it, so it must match
	/// currentWeaponNature.
	/// </summary>
	private EquipmentState currentEquipmentState = EquipmentState.Assembling;
	private WeaponEmitterType currentWeaponEmitterType = WeaponEmitterType.NULLEmitter;
	/// <summary>
	/// Holds -1 until a tab is clicked. OnClickEmitter resets it to 1, and OnClickWeapon sets it
	/// from the button name.
	/// </summary>
	private int currentCheckedBtnWeapon = -1;
	
	/// <summary>
	/// Awake replaces this default with the grid's cellWidth.
	/// </summary>
	private float scrollViewCellWidth = 250.0f;
	/// <summary>
	/// Throttles the delayed snap of the arrow buttons. At most one Invoke is scheduled per 0.2 s
	/// of real time, and realtimeSinceStartup is not affected by timeScale.
	/// </summary>
	private float oldOnClickTime = 0.0f;
	private float intervalTime = 0.2f;
	void Awake(){
		instance = this;
		
		// Each tab and navigation button gets its handler plus a click sound. The state button
		// gets no sound here because OnClickBtnWeaponState plays one per case.
		UIEventListener.Get(btnGun.gameObject).onClick += OnClickEmitter;
		UIEventListener.Get(btnLaser.gameObject).onClick += OnClickEmitter;
		UIEventListener.Get(btnMissle.gameObject).onClick += OnClickEmitter;
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		UIEventListener.Get(btnSetting.gameObject).onClick += OnClickSetting;
		UIEventListener.Get(btnFront.gameObject).onClick += OnClickFront;
		UIEventListener.Get(btnNext.gameObject).onClick += OnClickNext;
		UIEventListener.Get(btnWeaponState.gameObject).onClick += OnClickBtnWeaponState;
		
		UIEventListener.Get(btnGun.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
		UIEventListener.Get(btnLaser.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
		UIEventListener.Get(btnMissle.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
		UIEventListener.Get(btnBack.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnSetting.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnFront.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnNext.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		
		// The buttons of all three grids share OnClickWeapon, which tells them apart by GameObject
		// name and not by array position.
		for(int i = 0; i < btnGunWeapons.Length; i++){
			UIEventListener.Get(btnGunWeapons[i].gameObject).onClick += OnClickWeapon;
			UIEventListener.Get(btnGunWeapons[i].gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
		}
		
		for(int i = 0; i < btnLaserWeapons.Length; i++){
			UIEventListener.Get(btnLaserWeapons[i].gameObject).onClick += OnClickWeapon;
			UIEventListener.Get(btnLaserWeapons[i].gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
		}
		
		for(int i = 0; i < btnMissileWeapons.Length; i++){
			UIEventListener.Get(btnMissileWeapons[i].gameObject).onClick += OnClickWeapon;
			UIEventListener.Get(btnMissileWeapons[i].gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
		}
		
		// Starting from the equipped weapon and its emitter type makes the screen open on that
		// weapon's tab.
		currentWeaponNature = GameData.currentWeanponNature;
		currentWeaponEmitterType = GameData.currentWeanponNature.weaponEmiiterType;
		
		// Assigning a parent keeps the world transform, so localScale is reset to 1 to match the
		// new parent.
		var go = SingletonDontDestroy<NewGameObject>.Instance.createUIPlayerInfo();
		go.transform.parent = transform;
		go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		uiPlayerInfo = go.transform.GetComponent<UIPlayerInfo>();
		
		// The first UIGrid found under the scroll view sets the step size for every arrow and tab
		// scroll.
		scrollViewCellWidth = scrollView.GetComponentInChildren<UIGrid>().cellWidth;
		
		UIControlLevel.instance.colseHouseSence();
		
		SingletonDontDestroy<OnGUICameraControl>.Instance.OpenHideWeaponArrow();
	}
	
	void Start () {
		
		SingletonDontDestroy<OnGUICameraControl>.Instance.isStartUpdate = false;
		
		// The coroutine first yields to the end of the frame, so the three lists assigned below
		// are filled before init reads them.
		StartCoroutine(initGridWeaponPicture());
		 
		listGuns = PlayerWeaponData.getPlayerGunData();
		listLasers = PlayerWeaponData.getPlayerLaserData();
		listMissiles = PlayerWeaponData.getPlayerMissileData();
	}
	
	void Update(){
		// On Android the hardware back key acts like the back button. Passing null is fine because
		// OnClickBack ignores its argument.
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){
				OnClickBack(null);
			}
		}
	}
	
	IEnumerator initGridWeaponPicture(){
		yield return new WaitForEndOfFrame();
		// Runs after the frame has finished rendering, before the button states are filled.
		SingletonDontDestroy<OnGUICameraControl>.Instance.initGirdWeapon();
		init();
	}
	
	void OnDestroy(){
		instance = null;
	}
	
	/**
	 * 界面初始化。
	 */
	public void init(){
		initUIInfo();
		/* 新手引导 开始 */
		if(GameData.isOverNewPlayerLeadWeaponBuy == (int)NewPlayerLeadCode.NOT && PlayerLevelData.getPlayerLevelData(2).isUnlock == (int)UnlockCode.OPEN){
			newPlayerLeadWeaponBuy();
		}
		/* 新手引导 结束 */
	}
	
	/**
	 * 更新界面信息
	 */
	public void initUIInfo(){
		// Order matters: per-button sprites come first, then the tab visuals and grid position,
		// then the state button and data panel for currentWeaponNature.
		for(int i = 0; i < btnGunWeapons.Length; i++){
			setWeaponState(listGuns[i],btnGunWeapons[i]);
		}
		for(int i = 0; i < btnLaserWeapons.Length; i++){
			setWeaponState(listLasers[i],btnLaserWeapons[i]);
		}
		for(int i = 0; i < btnMissileWeapons.Length; i++){
			setWeaponState(listMissiles[i],btnMissileWeapons[i]);
		}
		ClickEmitter();
		SingletonDontDestroy<OnGUICameraControl>.Instance.setCurrentGridPosition(currentWeaponEmitterType);
		setBtnWeaponState(currentWeaponNature);
		weaponDataShow.setWeaponShow(currentWeaponNature);
	}
	
	#region 事件
	
	/**
	 * 返回首页
	 */
	void OnClickBack(GameObject button){
		// With no UIControlLevel instance the back action does nothing. Destroy takes effect at
		// the end of the frame, so the calls below still run on this object.
		if(null != UIControlLevel.instance){
			Destroy(gameObject);
			SingletonDontDestroy<OnGUICameraControl>.Instance.setCurrentGridPosition(WeaponEmitterType.NULLEmitter);
			SingletonDontDestroy<OnGUICameraControl>.Instance.HideHideWeaponArrow();
			UIControlLevel.instance.createRobotHouse();						
		}
	}
	
	/**
	 * 设置按钮
	 */
	void OnClickSetting(GameObject button){
		if(null != UIControlLevel.instance){
			UIControlLevel.instance.createSetting();		
			// disableUI also turns this component off, so input here stays blocked until enableUI
			// is called.
			disableUI();
		}
	}
	/**
	 * 向前按钮
	 */
	void OnClickFront(GameObject button){
		Debug.Log("====> UIWeaponsShow.OnClickFront");
		// Any exception from showKd is swallowed so navigation still proceeds.
		try {Vs_KdUtil.showKd(6); } catch {}
		
		UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
		
		Vector3 constraint = Vector3.zero;
		constraint.x = scrollViewCellWidth;
		constraint.y = 0.0f;
		
		// The panel springs one cell to the right. If that would pass +cellWidth, it goes to
		// -cellWidth instead. With width 250, x -500 goes to -250, x 0 goes to 250, and x 100
		// would give 350, so it goes to -250.
		Vector3 pos = scrollView.transform.localPosition + constraint;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.x = (pos.x <= scrollViewCellWidth) ? pos.x : -scrollViewCellWidth;
		SpringPanel.Begin(panel.gameObject, pos, 13f);
		
		
		// A second click within 0.2 s still springs the panel but schedules no extra snap.
		if(Time.realtimeSinceStartup - oldOnClickTime > intervalTime){
			Invoke("scrollViewFront",0.2f);
			oldOnClickTime = Time.realtimeSinceStartup;
		}
	}
	/// <summary>
	/// Runs 0.2 s after a front click and caps x at -cellWidth. With width 250, a panel at 0 is
	/// sent back to -250, so the resting x never exceeds -cellWidth.
	/// </summary>
	void scrollViewFront(){
		UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
		Vector3 pos = scrollView.transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.x = (pos.x <= -scrollViewCellWidth) ? pos.x : -scrollViewCellWidth;
		SpringPanel.Begin(panel.gameObject, pos, 13f);
	}
	
	/**
	 * 向后按钮
	 */
	void OnClickNext(GameObject button){
		Debug.Log("====> UIWeaponsShow.OnClickNext");
		try {Vs_KdUtil.showKd(6); } catch {}
		
		UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
		
		Vector3 constraint = Vector3.zero;
		constraint.x = -scrollViewCellWidth;
		constraint.y = 0.0f;
		
		Vector3 pos = scrollView.transform.localPosition + constraint;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		// The lower bound is -scrollViewLength. Past it, the panel goes to -scrollViewLength + 2
		// cells. For guns at width 250 (length 2000), x -1750 goes to -2000 and is kept, but x
		// -1800 would give -2050, so it goes to -1500.
		pos.x = (pos.x >= -scrollViewLength) ? pos.x : (-scrollViewLength + 2.0f * scrollViewCellWidth);
		SpringPanel.Begin(panel.gameObject, pos, 13f);

		if(Time.realtimeSinceStartup - oldOnClickTime > intervalTime){
			Invoke("scrollViewNext",0.2f);
			oldOnClickTime = Time.realtimeSinceStartup;
		}
	}
	
	void scrollViewNext(){
		UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
		Vector3 pos = scrollView.transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		// Sets the resting floor at -scrollViewLength + 2 cells. At width 250 that is -1500 for
		// guns and -1000 for lasers or missiles (length 1500).
		pos.x = (pos.x >= -scrollViewLength + 2.0f * scrollViewCellWidth) ? pos.x : (-scrollViewLength + 2.0f * scrollViewCellWidth);
		SpringPanel.Begin(panel.gameObject, pos, 13f);
	}
	
	/**
	 * 武器炮口 按钮
	 */
	void OnClickEmitter(GameObject button){
		Debug.Log("====> UIWeaponsShow.OnClickEmitter===");
		try {Vs_KdUtil.showKd(6); } catch {}
		// Gives OnClickWeapon a valid fallback index of 1 for the new tab.
		currentCheckedBtnWeapon = 1;
		// A button matching none of the three tabs leaves the current emitter type unchanged.
		if(button.gameObject == btnGun.gameObject){
			currentWeaponEmitterType = WeaponEmitterType.GunEmitter;
		}
		if(button.gameObject == btnLaser.gameObject){
			currentWeaponEmitterType = WeaponEmitterType.LaserEmitter;
		}
		if(button.gameObject == btnMissle.gameObject){
			currentWeaponEmitterType = WeaponEmitterType.MissileEmitter;
		}
		SingletonDontDestroy<OnGUICameraControl>.Instance.setCurrentGridPosition(currentWeaponEmitterType);
		ClickEmitter();
		
		UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
		Vector3 constraint = Vector3.zero;
		constraint.x = -scrollViewCellWidth;
		constraint.y = 0.0f;
		Vector3 pos    = scrollView.transform.localPosition + constraint;
		// dragDistance copies pos and replaces only x. The panel therefore springs to x =
		// -cellWidth (for example -250) with its current y, wherever it was before.
		Vector3 dragDistance = pos;
		dragDistance.x = constraint.x;
		
		dragDistance.x = Mathf.Round(dragDistance.x);
		dragDistance.y = Mathf.Round(dragDistance.y);
		SpringPanel.Begin(panel.gameObject, dragDistance, 13f);
		scrollView.Drag();
		
		/* 新手引导 开始 */
		if(isStartNewPlayerLeadWeaponBuy){
			disableUI();
			btnLaserWeapons[0].isEnabled = true;
			handHint.transform.localPosition = new Vector3(-150.0f, 0.0f, 0.0f);
			handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.ChooseThisLaser);
		}
		/* 新手引导 结束 */
	}
	/**
	 * 武器按钮
	 */
	void OnClickWeapon(GameObject button){
		// Button names "btnWeapon_01" to "btnWeapon_09" map to indices 1 to 9, and the list entry
		// is index minus one. A name that matches none keeps the previous value, which is 1 right
		// after a tab switch.
		for(int i = 1; i <= 9; i ++){
			if(button.name == "btnWeapon_0" + i.ToString()){
				currentCheckedBtnWeapon = i;
			}
		}
		
		// The current tab picks the list, and the index from the button name picks the entry.
		if(currentWeaponEmitterType == WeaponEmitterType.GunEmitter){
			currentWeaponNature = listGuns[currentCheckedBtnWeapon - 1];
		}
		if(currentWeaponEmitterType == WeaponEmitterType.LaserEmitter){
			currentWeaponNature = listLasers[currentCheckedBtnWeapon - 1];
		}
		if(currentWeaponEmitterType == WeaponEmitterType.MissileEmitter){
			currentWeaponNature = listMissiles[currentCheckedBtnWeapon - 1];
		}
		
		UIButton ui = button.transform.GetComponent<UIButton>();
		
		// The clicked button gets the highlight sprite, and the previous one is cleared. Clicking
		// the same button twice keeps its highlight.
		UISprite spriteLock = ui.transform.FindChild("lockPicture").GetComponent<UISprite>();
		spriteLock.spriteName = "ZhuangBeiCao_WQ_XuanZhong";
		
		if((oldBtnWeapon != ui) && (oldBtnWeapon != null)){
			UISprite spriteTemp = oldBtnWeapon.transform.FindChild("lockPicture").GetComponent<UISprite>();
			spriteTemp.spriteName = "NULL";
		}
		oldBtnWeapon = ui;
		
		// setBtnWeaponState recomputes currentEquipmentState for the new selection, so the next
		// state-button press acts on it.
		weaponDataShow.setWeaponShow(currentWeaponNature);
		setBtnWeaponState(currentWeaponNature);
		
		/* 新手引导 开始 */
		if(isStartNewPlayerLeadWeaponBuy){
			// Tutorial step: enable the state button and move the hand beside it.
			btnWeaponState.isEnabled = true;
			handHint.transform.localPosition = btnWeaponState.transform.localPosition + new Vector3(80.0f, -24.0f,0.0f);
			handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
		/* 新手引导 结束 */
	}
	/**
	 * 按钮状态 包括买入和装备两个状态
	 */
	void OnClickBtnWeaponState(GameObject button){
		// Static weapon data (price, money type, type, group ID) is looked up by the selected
		// weapon's weaponID.
		WeaponStruct weaponStruct = WeaponData.getWeaponData(currentWeaponNature.weaponID);
		switch (currentEquipmentState){
		case EquipmentState.NoPurchase:
			SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound(null);
			if(weaponStruct.buyMoneyType == (int)MoneyType.Gold){
				// A balance exactly equal to the price is enough to buy.
				if(GameData.goldNum >= weaponStruct.price){
					/* 新手玩家教学 开始 */
					if(GameData.isOverNewPlayerLeadWeaponBuy == (int)NewPlayerLeadCode.NOT){
						GameData.setOverNewPlayerLeadWeaponBuy();
					}
					/* 新手玩家教学 结束 */
					PlayerWeaponData.setBuyWeapon(currentWeaponNature);
					GameData.ReduceGold(weaponStruct.price);
					switch(weaponStruct.weaponType){
					case ((int)WeaponTypeID.GUN):
						FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, FlurryStoreID.TYPE_1, weaponStruct.groupID);
						break;
					case ((int)WeaponTypeID.LASER):
						Debug.Log(weaponStruct.groupID);
						FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, FlurryStoreID.TYPE_2, weaponStruct.groupID);
						break;
					case ((int)WeaponTypeID.MISSILE):
						FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, FlurryStoreID.TYPE_3, weaponStruct.groupID);
						break;
					default:
						break;
					}
				} else{
					// Not enough gold: a prompt panel is opened, this screen is disabled, and the
					// method returns before the refresh at the end.
					UIPromptInfo.strInfo = UIControlLevel.strGoldInfo;
					GameData.shopMoneyType = MoneyType.Gold;
					UIControlLevel.instance.createPromptInfo();
					disableUI();
					return;
				}
			} else{
				// Any money type other than gold is paid in diamonds.
				if(GameData.diamondNum >= weaponStruct.price){
					/* 新手玩家教学 开始 */
					if(GameData.isOverNewPlayerLeadWeaponBuy == (int)NewPlayerLeadCode.NOT){
						GameData.setOverNewPlayerLeadWeaponBuy();
					}
					/* 新手玩家教学 结束 */
					PlayerWeaponData.setBuyWeapon(currentWeaponNature);
					GameData.ReduceDiamond(weaponStruct.price);
					
					switch(weaponStruct.weaponType){
					case ((int)WeaponTypeID.GUN):
						FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, FlurryStoreID.TYPE_1, weaponStruct.groupID);
						break;
					case ((int)WeaponTypeID.LASER):
						FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, FlurryStoreID.TYPE_2, weaponStruct.groupID);
						break;
					case ((int)WeaponTypeID.MISSILE):
						FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, FlurryStoreID.TYPE_3, weaponStruct.groupID);
						break;
					default:
						break;
					}
					
				} else{
					UIPromptInfo.strInfo = UIControlLevel.strDiamond;
					GameData.shopMoneyType = MoneyType.Diamond;
					UIControlLevel.instance.createPromptInfo();
					disableUI();
					return;
				}
			}
		break;
		case EquipmentState.NoAssembling:
			SingletonDontDestroy<PlaySoundControl>.Instance.OnUIChangePlaySound(null);
			// Equipping only updates GameData. The refresh below then redraws the buttons and
			// moves the state to Assembling.
			GameData.setCurrentWeanponNature(currentWeaponNature);
			break;
		case EquipmentState.Assembling:
			SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound(null);
			// Already equipped: the upgrade panel opens, the hand hint is removed, and this screen
			// is disabled. Returning skips the refresh.
			UIControlLevel.instance.createWeaponUpgrade();
			if(handHint){
				Destroy(handHint.gameObject);
			}
			disableUI();
			return;
		// Nothing happens for Lock and Highest. setBtnWeaponState keeps the button disabled in
		// both states anyway.
		case EquipmentState.Lock:
			break;
		case EquipmentState.Highest:
			break;
		default:
			Debug.LogWarning("what");
			break;
		}
		// After any action that leaves this screen usable, every weapon button, the player's money
		// display and the state button are refreshed. After equipping, this recomputes the state as
		// Assembling, which ends the tutorial inside setBtnWeaponState.
		initUIInfo();
		uiPlayerInfo.init();
		setBtnWeaponState(currentWeaponNature);
	}
	#endregion
	
	/**
	 * 设置发射器颜色
	 */
	private void ClickEmitter(){
		// NULLEmitter falls back to guns, so a tab is always shown.
		if(currentWeaponEmitterType == WeaponEmitterType.NULLEmitter){
			currentWeaponEmitterType = WeaponEmitterType.GunEmitter;
		}
		UISprite gunBackground = btnGun.transform.Find("Background").GetComponent<UISprite>();
		UISprite laserBackground = btnLaser.transform.Find("Background").GetComponent<UISprite>();
		UISprite missileBackground = btnMissle.transform.Find("Background").GetComponent<UISprite>();
		// The active tab is disabled so it cannot be clicked again, and it gets the highlight
		// background. Only its grid is left active.
		if(currentWeaponEmitterType == WeaponEmitterType.GunEmitter){
			btnGun.isEnabled = false;
			btnLaser.isEnabled = true;
			btnMissle.isEnabled = true;
			gunBackground.spriteName = "FengLei_DiBan_XuanZhong";
			laserBackground.spriteName = "FengLei_DiBan";
			missileBackground.spriteName = "FengLei_DiBan";
			// The gun grid spans 8 cells and the other two span 6. At width 250 that gives 2000 or
			// 1500.
			scrollViewLength= scrollView.GetComponentInChildren<UIGrid>().cellWidth * 8.0f;
			gridGun.gameObject.SetActiveRecursively(true);
			gridLaser.gameObject.SetActiveRecursively(false);
			gridMissile.gameObject.SetActiveRecursively(false);
		} else if(currentWeaponEmitterType == WeaponEmitterType.LaserEmitter){
			btnGun.isEnabled = true;
			btnLaser.isEnabled = false;
			btnMissle.isEnabled = true;
			gunBackground.spriteName = "FengLei_DiBan";
			laserBackground.spriteName = "FengLei_DiBan_XuanZhong";
			missileBackground.spriteName = "FengLei_DiBan";
			scrollViewLength= scrollView.GetComponentInChildren<UIGrid>().cellWidth * 6.0f;
			gridGun.gameObject.SetActiveRecursively(false);
			gridLaser.gameObject.SetActiveRecursively(true);
			gridMissile.gameObject.SetActiveRecursively(false);
		} else if(currentWeaponEmitterType == WeaponEmitterType.MissileEmitter){
			btnGun.isEnabled = true;
			btnLaser.isEnabled = true;
			btnMissle.isEnabled = false;
			gunBackground.spriteName = "FengLei_DiBan";
			laserBackground.spriteName = "FengLei_DiBan";
			missileBackground.spriteName = "FengLei_DiBan_XuanZhong";				
			scrollViewLength= scrollView.GetComponentInChildren<UIGrid>().cellWidth * 6.0f;
			gridGun.gameObject.SetActiveRecursively(false);
			gridLaser.gameObject.SetActiveRecursively(false);
			gridMissile.gameObject.SetActiveRecursively(true);
		}
		// During the tutorial this undoes the tab enabling above, leaving the tutorial code to
		// enable single buttons.
		if(isStartNewPlayerLeadWeaponBuy){
			disableUI();
		}
	}
	/**
	 * 设置武器按钮的状态， 包括
	 * 1 武器是否以买的状态（是否解锁）
	 * 2 等级状态 
	 */
	private void setWeaponState(PlayerWeapon weaponNature, UIButton btnWeapon){
		UISprite spriteCheck = btnWeapon.transform.FindChild("assemblePicture").GetComponent<UISprite>();
		UISprite spriteLevel = btnWeapon.transform.FindChild("gradePicture").GetComponent<UISprite>();
		UISprite spriteLock = btnWeapon.transform.FindChild("lockPicture").GetComponent<UISprite>();
		// The first button whose weapon is == the equipped weapon claims the highlight, and only
		// while no button holds it yet.
		if(oldBtnWeapon == null && weaponNature == GameData.currentWeanponNature){
			oldBtnWeapon = btnWeapon;
		}
		// Every other button loses the highlight, so after a full refresh only oldBtnWeapon shows
		// it.
		if(btnWeapon != oldBtnWeapon){
			spriteLock.spriteName = "NULL";
		} else {
			spriteLock.spriteName = "ZhuangBeiCao_WQ_XuanZhong";
		}
		// The grade sprite is named by the grade value's ToString.
		spriteLevel.spriteName = weaponNature.weaponGrade.ToString();
		
		// An unbought weapon is greyed out with status sprite 03. A bought one gets 01 if its
		// weaponNatureID matches the equipped weapon, and 02 otherwise.
		if(weaponNature.weaponBuyState == (int)WeaponBuyState.NoBuy){
			btnWeapon.defaultColor = Color.gray;
			spriteCheck.spriteName = "wuQiCao_ZhuangTai_03";
		} else {
			btnWeapon.defaultColor = Color.white;
			if(weaponNature.weaponNatureID == GameData.currentWeanponNature.weaponNatureID){
				spriteCheck.spriteName = "wuQiCao_ZhuangTai_01";
			} else{
				spriteCheck.spriteName = "wuQiCao_ZhuangTai_02";
			}
		}
		// Applies the new defaultColor at once instead of waiting for the next hover or press.
		btnWeapon.UpdateColor(true,true);
	}
	
	/**
	 * 设置武器按钮右边状态按钮的状态, 分别有
	 * 1 锁住状态
	 * 2 没购买状态
	 * 3 购买了，但是未装备
	 * 4 购买了，并且已经装备
	 * 5 最高级
	 */
	private void setBtnWeaponState(PlayerWeapon weaponNature){
		WeaponStruct weaponStruct = WeaponData.getWeaponData(weaponNature.weaponID);
		
		// For the equipped weapon: Highest at or above WeaponState.HIGHEST, otherwise Assembling.
		// For any other weapon: NoAssembling if bought; if unbought, Lock when unlockGrade exceeds
		// the player's grade, otherwise NoPurchase. For example, unlockGrade 5 gives Lock at grade
		// 4 and NoPurchase at grade 5.
		if(weaponNature.weaponNatureID == GameData.currentWeanponNature.weaponNatureID){
			if((int)weaponNature.weaponGrade >= (int)WeaponState.HIGHEST){
				currentEquipmentState = EquipmentState.Highest;
			} else {
				currentEquipmentState = EquipmentState.Assembling;
			}
		}
		else{
			if(weaponNature.weaponBuyState != (int)WeaponBuyState.NoBuy){
				currentEquipmentState = EquipmentState.NoAssembling;
			} else {
				if(weaponStruct.unlockGrade > GameData.gradeNum){		//是否锁住
					currentEquipmentState = EquipmentState.Lock;
				} else {
					currentEquipmentState = EquipmentState.NoPurchase;
				}
			}
		}
		string infoObjective = string.Empty;
		if(null != weaponStruct){
			infoObjective = weaponStruct.weaponDescription;
			infoObjective = PublicTools.completionString(infoObjective, 60);
			lableWeaponInfo.text = infoObjective;
		}
		
		UISprite typeSprite = btnWeaponState.transform.FindChild("LabelType").GetComponent<UISprite>();
		UISprite createBg = btnWeaponState.transform.FindChild("Background").GetComponent<UISprite>();
		UILabel label = btnWeaponState.gameObject.GetComponentInChildren<UILabel>();
		switch (currentEquipmentState){
			// Lock shows the required level and disables the button.
			case EquipmentState.Lock: 
				if(btnWeaponState.isEnabled){
					btnWeaponState.isEnabled = false;
				}
				createBg.spriteName = "TongYongAnNiu_Lvc";
				infoObjective = "等级 " + weaponStruct.unlockGrade;
				label.text = infoObjective;
				typeSprite.gameObject.SetActiveRecursively(false);
				break;
			// NoPurchase shows the price with a gold or diamond icon chosen by buyMoneyType.
			case EquipmentState.NoPurchase:
				if(!btnWeaponState.isEnabled){
					btnWeaponState.isEnabled = true;
				}
				createBg.spriteName = "TongYongAnNiu_Lvc";
				infoObjective = "  "  + weaponStruct.price;
				label.text = infoObjective;
				typeSprite.gameObject.SetActiveRecursively(true);
				if(weaponStruct.buyMoneyType == (int)MoneyType.Gold){
					typeSprite.spriteName = "gold_Xiao";
				}else{
					typeSprite.spriteName = "zuanShi_Xiao";
				}
				break;
			case EquipmentState.NoAssembling:
				if(!btnWeaponState.isEnabled){
					btnWeaponState.isEnabled = true;
				}
				createBg.spriteName = "TongYongAnNiu_Lan";
				infoObjective = "装备";
				label.text = infoObjective;
				typeSprite.gameObject.SetActiveRecursively(false);
				/* 新手引导 开始 */
				if(isStartNewPlayerLeadWeaponBuy){
					UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.EquipWeapon);
				}
				/* 新手引导 结束 */
				break;
			// Reaching Assembling ends the purchase tutorial. This case leaves isEnabled as it
			// was.
			case EquipmentState.Assembling:
				if(isStartNewPlayerLeadWeaponBuy){
					overNewPlayerLeadWeaponBuy();
				}
				createBg.spriteName = "TongYongAnNiu_JinSe";
				infoObjective = "升级";
				label.text = infoObjective;
				typeSprite.gameObject.SetActiveRecursively(false);
				break;
			// At the highest grade the button is disabled, since no upgrade is left.
			case EquipmentState.Highest:
				if(isStartNewPlayerLeadWeaponBuy){
					overNewPlayerLeadWeaponBuy();
				}
				if(btnWeaponState.isEnabled){
					btnWeaponState.isEnabled = false;
				}
				createBg.spriteName = "TongYongAnNiu_JinSe";
				infoObjective = "最高";
				label.text = infoObjective;
				typeSprite.gameObject.SetActiveRecursively(false);
				break;
			default:
				break;
		}
	}
	
	#region disable and enable
	
	/**
	 * 不可点。
	 */
	public void disableUI(){
		btnGun.isEnabled = false;
		btnLaser.isEnabled = false;
		btnMissle.isEnabled = false;
		btnFront.isEnabled = false;
		btnNext.isEnabled = false;
		btnBack.isEnabled = false;
		btnSetting.isEnabled = false;
		btnWeaponState.isEnabled = false;
		uiPlayerInfo.disableUI();
		// Only the active tab's weapon buttons are disabled. The other grids are inactive anyway.
		switch (currentWeaponEmitterType){
		case WeaponEmitterType.GunEmitter:
			int i = 0;
			for(; i < btnGunWeapons.Length; i ++){
				btnGunWeapons[i].isEnabled = false;
			}
			break;
		case WeaponEmitterType.LaserEmitter:
			int j = 0;
			for(; j < btnLaserWeapons.Length; j++){
				btnLaserWeapons[j].isEnabled = false;
			}
			break;
		case WeaponEmitterType.MissileEmitter:
			int k = 0;
			for(; k < btnMissileWeapons.Length; k++){
				btnMissileWeapons[k].isEnabled = false;
			}
			break;
		default:
			break;
		}
		// Turning the component off also stops Update, so the Android back key is ignored while
		// this screen is disabled.
		this.enabled = false;
	}
	
	/**
	 * 可以点击
	 */
	public void enableUI(){
		btnGun.isEnabled = true;
		btnLaser.isEnabled = true;
		btnMissle.isEnabled = true;
		btnFront.isEnabled = true;
		btnNext.isEnabled = true;
		btnWeaponState.isEnabled = true;
		btnBack.isEnabled = true;
		btnSetting.isEnabled = true;
		btnWeaponState.isEnabled = true;
		uiPlayerInfo.enableUI();
		// After enabling everything, the active tab button is disabled again to match
		// ClickEmitter.
		switch (currentWeaponEmitterType){
			case WeaponEmitterType.GunEmitter:
				btnGun.isEnabled = false;
				int i = 0;
				for(; i < btnGunWeapons.Length; i ++){
					btnGunWeapons[i].isEnabled = true;
				}
				break;
			case WeaponEmitterType.LaserEmitter:
				btnLaser.isEnabled = false;
				int j = 0;
				for(; j < btnLaserWeapons.Length; j++){
					btnLaserWeapons[j].isEnabled = true;
				}
				break;
			case WeaponEmitterType.MissileEmitter:
				btnMissle.isEnabled = false;
				int k = 0;
				for(; k < btnMissileWeapons.Length; k++){
					btnMissileWeapons[k].isEnabled = true;
				}
				break;
			default:
				break;
		}
		// The money display and every button are redrawn, since a panel that was open in the
		// meantime may have changed the player's gold, diamonds or weapons.
		uiPlayerInfo.init();
		initUIInfo();
		SingletonDontDestroy<OnGUICameraControl>.Instance.HideHideUpboxBig();
		SingletonDontDestroy<OnGUICameraControl>.Instance.HideHideUpboxSmall();
		this.enabled = true;
	}
	
	#endregion
	
	#region 新手引导
	/**
	 * 新手引导 开始教玩家买武器和装备武器
	 */
	public void newPlayerLeadWeaponBuy(){
		/* 新手玩家教学 开始 */
		disableUI();
		// Everything is disabled first and then only the laser tab is enabled, so the player must
		// start by choosing lasers. The hand is placed at an offset of (60, -24) from that tab.
		isStartNewPlayerLeadWeaponBuy = true;
		UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.ChooseLaser);
		btnLaser.isEnabled = true;
		
		handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
		handHint.transform.parent = plane;
		handHint.transform.localScale = Vector3.one;
		
		handHint.transform.localPosition = btnLaser.transform.localPosition + new Vector3(60.0f, -24.0f,0.0f);
		handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		/* 新手玩家教学 结束 */
	}
	
	/**
	 * 新手引导 教玩家买武器和装备武器，结束
	 */
	public void overNewPlayerLeadWeaponBuy(){
		/* 新手玩家教学 开始 */
		isStartNewPlayerLeadWeaponBuy = false;
		if(GameData.isOverNewPlayerLeadWeaponBuy == (int)NewPlayerLeadCode.NOT){
			GameData.setOverNewPlayerLeadWeaponBuy();
		}
		UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.TryNewWeapon);
		disableUI();
		btnBack.isEnabled = true;
		if(null == handHint){
			handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
			handHint.transform.parent = plane;
			handHint.transform.localScale = Vector3.one;
			
			handHint.transform.localPosition = btnBack.transform.localPosition + new Vector3(60.0f, -10.0f,0.0f);
			handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		} else{
			handHint.transform.localScale = Vector3.one;
			handHint.transform.localPosition = btnBack.transform.localPosition + new Vector3(60.0f, -10.0f,0.0f);
			handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
		/* 新手玩家教学 结束 */
	}
	
	/**
	 * 新手引导 开始升级武器
	 */
	public void newPlayerLeadWeaponUpgrade(){
		/* 新手玩家教学 开始 */
		disableUI();
		UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.TryUpgradeWeapon);
		btnWeaponState.isEnabled = true;
		
		handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
		handHint.transform.parent = plane;
		handHint.transform.localScale = Vector3.one;
		
		handHint.transform.localPosition = btnWeaponState.transform.localPosition + new Vector3(60.0f, -24.0f,0.0f);
		handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		/* 新手玩家教学 结束 */
	}
	
	/**
	 * 新手引导 完成
	 */
	public void overPlayerLeadWeaponUpgrade(){
		/* 新手玩家教学 开始 */
		GameData.setOverNewPlayerLeadWeaponUpgrade();
		UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.TryNewWeapon);
		disableUI();
		btnBack.isEnabled = true;
		if(null == handHint){
			handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
			handHint.transform.parent = plane;
			handHint.transform.localScale = Vector3.one;
			
			handHint.transform.localPosition = btnBack.transform.localPosition + new Vector3(60.0f, -10.0f,0.0f);
			handHint.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		}
		/* 新手玩家教学 结束 */
	}
	#endregion
}
