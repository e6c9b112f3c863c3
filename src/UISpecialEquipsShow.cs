/*
 * Drives the special-gear screen. It has a row of gear buttons, each backed by the entry at the
 * same index in listplayerSpecialEquips, a scrollable strip with front and next arrows, a
 * description label, and one action button whose meaning depends on the selected gear's state.
 * Awake wires the click handlers, loads the gear list and the player-info panel, then calls init.
 * init paints every button through setSeacialEquipState and derives currentEquipmentState in
 * setBtnDefenseState. Clicking a gear button changes currentPlayerSpecialEquip and reruns
 * setBtnDefenseState, while the action button buys, equips or opens the upgrade screen and then
 * reloads through init; disableUI and enableUI bracket screens opened on top.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One live screen is reachable through the static instance, which is set in Awake and cleared in
/// OnDestroy so callers can test it for null.
/// </summary>
public class UISpecialEquipsShow : MonoBehaviour {
    /// <summary>
    /// The button at index i stands for listplayerSpecialEquips[i], so the list must hold at least
    /// btnDefenses.Length entries for init and OnClickDefense to index it.
    /// </summary>
    public UIButton[] btnDefenses;
    public UIButton btnDefenseState;
    public UIButton btnSetting;
    public UIButton btnBack;
    public UIButton btnNext;
    public UIButton btnFront;
    public UIScrollView scrollView;
    /// <summary>
    /// Furthest leftward scroll reach, eight grid cells wide; Awake sets it from the grid's cell
    /// width before init runs.
    /// </summary>
    private float scrollViewLength;
    private float scrollViewCellWidth;
    public UILabel labelSpecialEquipIntr;
    public UIPlayerInfo uiPlayerInfo;
    public static UISpecialEquipsShow instance;

    /// <summary>
    /// Gear currently selected on screen, which can differ from GameData.currentPlayerSpecialEquip,
    /// the gear actually equipped; setBtnDefenseState compares the two by groupID.
    /// </summary>
    public PlayerSpecialEquipStruct currentPlayerSpecialEquip;
    /// <summary>
    /// Real time at which a delayed scroll correction was last scheduled; clicks within
    /// intervalTime of it still move the panel but schedule no further correction.
    /// </summary>
    private float oldOnClickTime;
    private UIButton oldBtnDefense;
    private PlayerSpecialEquipStruct oldPlayerSpecialEquip;
    /// <summary>
    /// Action-button mode, recomputed by setBtnDefenseState and read by OnClickDefenseState to
    /// decide what a click does.
    /// </summary>
    private EquipmentState currentEquipmentState = EquipmentState.Assembling;
    public List<PlayerSpecialEquipStruct> listplayerSpecialEquips = new List<PlayerSpecialEquipStruct>();
    private float intervalTime = 0.2f;

    void Awake() {
        instance = this;
        //防御装备的执行
        for (int i = 0; i < btnDefenses.Length; i++) {
            // Each gear button gets both the selection handler and the tag sound; += keeps any
            // handler already attached.
            UIEventListener.Get(btnDefenses[i].gameObject).onClick += OnClickDefense;
            //按钮点击，播放音效
            UIEventListener.Get(btnDefenses[i].gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnUITagPlaySound;
        }
        //设置的执行
        UIEventListener.Get(btnSetting.gameObject).onClick = OnClickSetting;
        // Setting and back are assigned with =, which replaces any earlier handler on those
        // objects, and their sound handlers are appended afterwards with +=.
        UIEventListener.Get(btnBack.gameObject).onClick = OnClickBack;

        UIEventListener.Get(btnDefenseState.gameObject).onClick += OnClickDefenseState;
        UIEventListener.Get(btnFront.gameObject).onClick += OnClickFront;
        UIEventListener.Get(btnNext.gameObject).onClick += OnClickNext;
        //所有按钮摁下时，都播放提示音
        UIEventListener.Get(btnSetting.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnBack.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnDefenseState.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnFront.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnNext.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

        // The selection starts on the equipped gear, so the action button first shows the equipped
        // gear's mode.
        currentPlayerSpecialEquip = GameData.currentPlayerSpecialEquip;

        // The first gear button starts as the highlighted one so OnClickDefense always has a
        // previous button to clear; init() then points it at the selected gear's button.
        oldBtnDefense = btnDefenses[0];
        oldPlayerSpecialEquip = currentPlayerSpecialEquip;

        // Loaded before init, which reads it by button index.
        listplayerSpecialEquips = PlayerSpecialEquipData.getPlayerSpecialEquip();

        // The player-info panel is created and parented here because init calls uiPlayerInfo.init;
        // the scale reset undoes any scaling picked up when reparenting.
        GameObject playerInfo = SingletonDontDestroy<NewGameObject>.Instance.createUIPlayerInfo();
        playerInfo.transform.parent = transform;
        playerInfo.transform.localScale = Vector3.one;
        uiPlayerInfo = playerInfo.transform.GetComponent<UIPlayerInfo>();

        // Cell width comes from the first UIGrid under the scroll view; both arrow clamps and both
        // delayed corrections use it.
        scrollViewCellWidth = scrollView.GetComponentInChildren<UIGrid>().cellWidth;
        scrollViewLength = scrollViewCellWidth * 8;
        init();
    }
    void OnDestroy() {
        instance = null;
    }
    /// <summary>
    /// Acts only when the level controller exists; Destroy takes effect at the end of the frame, so
    /// the robot-house call after it still runs.
    /// </summary>
    void OnClickBack(GameObject button) {
        //判断instance是否存在
        if (UIControlLevel.instance != null) {
            Destroy(this.gameObject);
            UIControlLevel.instance.createRobotHouse();
        }
    }
    /// <summary>
    /// Opens settings on top and disables this screen's buttons until enableUI is called.
    /// </summary>
    void OnClickSetting(GameObject button) {
        if (UIControlLevel.instance) {
            UIControlLevel.instance.createSetting();
            disableUI();
        }
    }
    void OnClickFront(GameObject button) {
        Debug.Log("====> UISpecialEquipsShow.OnClickFront==");
        // Calls a static Java method through AndroidJavaClass; any exception is swallowed so the
        // scroll below still runs.
        try {
            AndroidJavaClass jc = new AndroidJavaClass("com.selrobex.KdTool");
            jc.CallStatic("showKds", "native", 6);
        }	catch {
        
        }

        UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
        Vector3 offset = Vector3.zero;
        offset.x = 250f;
        offset.y = 0f;
        // Moves the strip 250 units right, rounded to whole units. With a cell width of 250, x =
        // -500 becomes -250 and is kept, while x = 100 would become 350, past the cell width, so
        // it snaps to -250.
        Vector3 localPos = scrollView.transform.localPosition + offset;
        localPos.x = Mathf.Round(localPos.x);
        localPos.y = Mathf.Round(localPos.y);
        localPos.x = (localPos.x <= scrollViewCellWidth) ? localPos.x : -scrollViewCellWidth;
        // SpringPanel animates the panel toward localPos with strength 13 instead of jumping
        // there.
        SpringPanel.Begin(panel.gameObject, localPos, 13f);
        // Rapid clicks spring the panel each time, but scrollViewFront is scheduled only when more
        // than intervalTime (0.2 s) has passed since the last one was scheduled.
        if (Time.realtimeSinceStartup - oldOnClickTime > intervalTime) {
            Invoke("scrollViewFront", 0.2f);
            oldOnClickTime = Time.realtimeSinceStartup;
        }

    }
    /// <summary>
    /// Runs 0.2 s after a front click and reads the position mid-animation: any x right of
    /// -cellWidth is sprung back to -cellWidth. With a width of 250, x = -100 goes to -250, while
    /// -750 is kept.
    /// </summary>
    void scrollViewFront() {
        UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
        Vector3 localPos = scrollView.transform.localPosition;
        localPos.x = Mathf.Round(localPos.x);
        localPos.y = Mathf.Round(localPos.y);
        localPos.x = (localPos.x <= -scrollViewCellWidth) ? localPos.x : -scrollViewCellWidth;
        SpringPanel.Begin(panel.gameObject, localPos, 13f);
    }
    void OnClickNext(GameObject button) {
        Debug.Log("====> UISpecialEquipsShow.OnClickNext==");
        try {
            AndroidJavaClass jc = new AndroidJavaClass("com.selrobex.KdTool");
            jc.CallStatic("showKds", "native", 6);
        } catch {

        }
        UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
        Vector3 offset = Vector3.zero;
        offset.x = -250f;
        offset.y = 0f;
        // Moves the strip 250 units left. With a cell width of 250 the limit is -2000, so x =
        // -1900 becomes -2150, below the limit, and snaps to -2000 + 500 = -1500.
        Vector3 localPos = scrollView.transform.localPosition + offset;
        localPos.x = Mathf.Round(localPos.x);
        localPos.y = Mathf.Round(localPos.y);
        localPos.x = (localPos.x >= -scrollViewLength) ? localPos.x : -scrollViewLength + 2 * scrollViewCellWidth;
        SpringPanel.Begin(panel.gameObject, localPos, 13f);
        if (Time.realtimeSinceStartup - oldOnClickTime > intervalTime) {
            Invoke("scrollViewNext", 0.2f);
            oldOnClickTime = Time.realtimeSinceStartup;
        }

    }
    /// <summary>
    /// Delayed correction after a next click: any x left of -scrollViewLength plus two cells is
    /// pulled back to that value, so with a width of 250 the strip settles no further left than
    /// -1500.
    /// </summary>
    void scrollViewNext() {
        UIPanel panel = scrollView.transform.GetComponent<UIPanel>();
        Vector3 localPos = scrollView.transform.localPosition;
        localPos.x = Mathf.Round(localPos.x);
        localPos.y = Mathf.Round(localPos.y);
        localPos.x = (localPos.x >= -scrollViewLength + 2 * scrollViewCellWidth) ? localPos.x : -scrollViewLength + 2 * scrollViewCellWidth;
        SpringPanel.Begin(panel.gameObject, localPos, 13f);
    }
    /// <summary>
    /// Finds the clicked button's index and selects the gear at the same index in the list; if no
    /// button matches, the selection is left unchanged.
    /// </summary>
    void OnClickDefense(GameObject button) {
        for (int i = 0; i < btnDefenses.Length; i++) {
            if (button.gameObject == btnDefenses[i].gameObject) {
                currentPlayerSpecialEquip = listplayerSpecialEquips[i];
                break;
            }
        }
        UIButton btn = button.transform.GetComponent<UIButton>();
        // Marks the clicked button with the selected sprite, then clears the mark on the
        // previously marked button unless it is the same one.
        btn.transform.FindChild("lockPicture").GetComponent<UISprite>().spriteName = "ZhuangBeiCao_WQ_XuanZhong";
        //关闭上次的
        if (oldBtnDefense != btn && oldBtnDefense != null) {
            oldBtnDefense.transform.FindChild("lockPicture").GetComponent<UISprite>().spriteName = "NULL";
        }
        oldBtnDefense = btn;
        // Refreshes the action button and description for the new selection without repainting the
        // other gear buttons.
        setBtnDefenseState();
    }

    //主角装备状态按钮的回调
    void OnClickDefenseState(GameObject button) {
        SpecialEquipStruct specialEquipStruct =
            SpecialEquipData.getSpecialEquipData(currentPlayerSpecialEquip.specialEquipID);
        // Lock and Highest have no case here and fall straight through to init; setBtnDefenseState
        // disables the button in those modes.
        switch (currentEquipmentState) {
            case EquipmentState.NoPurchase:
			SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound(null);
                // A purchase needs both the unlock level and enough gold, and the level is checked
                // first. For example, unlockGrade 10 with gradeNum 8 shows the level prompt
                // whatever the gold.
                if (GameData.gradeNum >= specialEquipStruct.unlockGrade) {
                    if (GameData.goldNum >= specialEquipStruct.upgradePirce) {
                        // Records the gear as bought before taking the gold, then logs the
                        // purchase through FlurryRecordControl with the gear's group.
                        PlayerSpecialEquipData.setBuySpecialEquip(currentPlayerSpecialEquip);
                        //金钱-
                        GameData.ReduceGold(specialEquipStruct.upgradePirce);
                        FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, 4, specialEquipStruct.groupID);
                    } else {
                        // On a gold shortfall a prompt opens with the gold shop type set, this
                        // screen is disabled and init is skipped, so nothing refreshes until
                        // enableUI.
                        UIPromptInfo.strInfo = UIControlLevel.strGoldInfo;
                        GameData.shopMoneyType = MoneyType.Gold;
                        UIControlLevel.instance.createPromptInfo();
                        disableUI();
                        return;
                    }
                    
                } else {
                    UIPromptInfo.strInfo = UIControlLevel.strGradeInfo;
                    UIControlLevel.instance.createPromptInfo();
                    disableUI();
                    return;
                }
                break;
            case EquipmentState.NoAssembling:
			    SingletonDontDestroy<PlaySoundControl>.Instance.OnUIChangePlaySound(null);
                // Makes the selected gear the equipped one; init then repaints, so the action
                // button switches to the upgrade or highest mode because the groupIDs now match.
                GameData.setCurrentPlayerSpecialEquip(currentPlayerSpecialEquip);
                break;
            case EquipmentState.Assembling:
			    SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound(null);
                // Hands off to the upgrade screen and disables this one; the return skips init.
                UIControlLevel.instance.createSpecialEquipUpgrade();
                disableUI();
                return;
        }
        // A prompt or the upgrade screen opened above has returned already, leaving this disabled.
        //只要操作装备就重新加载
        init();
    }

    /// <summary>
    /// Repaints every gear button from the list, refreshes the player info and recomputes the
    /// action button. setSeacialEquipState also moves oldBtnDefense to the selected gear's button,
    /// so the next OnClickDefense clears the right mark.
    /// </summary>
    void init() {
        for (int i = 0; i < btnDefenses.Length; i++) {
            setSeacialEquipState(listplayerSpecialEquips[i], btnDefenses[i]);
        }
        uiPlayerInfo.init();
        setBtnDefenseState();
    }

    //设置功能装备的状态
    void setSeacialEquipState(PlayerSpecialEquipStruct playerSpecialEquip, UIButton btnDefense) {
        UISprite btnDefenseConditionBG = btnDefense.transform.FindChild("assemblePicture").GetComponent<UISprite>();
        UISprite btnDefenseGrade = btnDefense.transform.FindChild("gradePicture").GetComponent<UISprite>();
        UISprite btnDefenseLockPicture = btnDefense.transform.FindChild("lockPicture").GetComponent<UISprite>();

        // A buyState of 1 gets the normal tint, with one background for the equipped gear and
        // another for the rest. Any other value is tinted gray with a third background.
        if (playerSpecialEquip.buyState == 1) {
            btnDefense.defaultColor = Color.white;
            if (playerSpecialEquip != GameData.currentPlayerSpecialEquip) {
                btnDefenseConditionBG.spriteName = "wuQiCao_ZhuangTai_02";
            } else {
                btnDefenseConditionBG.spriteName = "wuQiCao_ZhuangTai_01";
            }
        } else {
            btnDefense.defaultColor = Color.gray;
            btnDefenseConditionBG.spriteName = "wuQiCao_ZhuangTai_03";
        }
        // The grade sprite is named after the WeaponGrade member whose value equals gradeID.
        WeaponGrade weaponGrade = (WeaponGrade)playerSpecialEquip.gradeID;
        btnDefenseGrade.spriteName = weaponGrade.ToString();
        //如果装备的武器与当前主角装备的武器ID一致，显示锁图标的底板
        if (playerSpecialEquip == currentPlayerSpecialEquip) {
            btnDefenseLockPicture.spriteName = "suoDingHolder";
            oldBtnDefense = btnDefense;
        } else {
            btnDefenseLockPicture.spriteName = "ANULL";
        }
    }

    /// <summary>
    /// Chooses the action mode from the selection. Sharing a groupID with the equipped gear means
    /// Highest when gradeID is 5 or more, and Assembling otherwise. Otherwise an unbought gear
    /// (buyState 0) is Lock when its unlockGrade exceeds the player's grade and NoPurchase when it
    /// does not, and a bought one is NoAssembling. For example, unbought gear with unlockGrade 12
    /// and gradeNum 9 is Lock.
    /// </summary>
    void setBtnDefenseState() {
        SpecialEquipStruct specialEquipStruct = SpecialEquipData.getSpecialEquipData(currentPlayerSpecialEquip.specialEquipID);
        // When the gear has no data only the warning is logged; the label, the action button and
        // the mode all keep their previous values.
        if (specialEquipStruct == null) {
            Debug.LogWarning("获取SpecialEquipData错误");
        } else {
            if (currentPlayerSpecialEquip.groupID == GameData.currentPlayerSpecialEquip.groupID) {
                if (currentPlayerSpecialEquip.gradeID >= 5) {
                    currentEquipmentState = EquipmentState.Highest;
                } else {
                    currentEquipmentState = EquipmentState.Assembling;
                }
            } else {
                if (currentPlayerSpecialEquip.buyState == 0) {
                    if (specialEquipStruct.unlockGrade > GameData.gradeNum) {
                        currentEquipmentState = EquipmentState.Lock;
                    } else {
                        currentEquipmentState = EquipmentState.NoPurchase;
                    }
                } else {
                    currentEquipmentState = EquipmentState.NoAssembling;
                }
            }
            string strSpecialEquipDescrible = specialEquipStruct.equipDescribe;
            // The label holds the name plus a colon, passed with width 35, and the description
            // passed with width 80, joined by a newline.
            strSpecialEquipDescrible = PublicTools.completionString(specialEquipStruct.equipName + ":", 35)
                + '\n' + PublicTools.completionString(strSpecialEquipDescrible, 80);
            labelSpecialEquipIntr.text = strSpecialEquipDescrible;

            // The action button has a currency icon (LabelType), a background and a text label;
            // the modes below set these along with the enabled state.
            UISprite labelType = btnDefenseState.transform.FindChild("LabelType").GetComponent<UISprite>();
            UISprite background = btnDefenseState.transform.FindChild("Background").GetComponent<UISprite>();
            UILabel label = btnDefenseState.gameObject.GetComponentInChildren<UILabel>();
            switch (currentEquipmentState) {
                case EquipmentState.Lock:
                    background.spriteName = "TongYongAnNiu_Lvc";
                    strSpecialEquipDescrible = "等级 " + specialEquipStruct.unlockGrade;
                    strSpecialEquipDescrible = PublicTools.completionStringCenter(strSpecialEquipDescrible, 7);
                    label.text = strSpecialEquipDescrible;

                    if (btnDefenseState.isEnabled) {
                        btnDefenseState.isEnabled = false;
                    }
                    labelType.gameObject.SetActiveRecursively(false);
                    break;
                case EquipmentState.NoPurchase:
                    background.spriteName = "TongYongAnNiu_Lvc";
                    // NoPurchase shows the price, and it is the only mode that activates the
                    // currency icon.
                    strSpecialEquipDescrible = "  " + specialEquipStruct.upgradePirce;
                    strSpecialEquipDescrible = PublicTools.completionStringCenter(strSpecialEquipDescrible, 7);
                    label.text = strSpecialEquipDescrible;

                    if (!btnDefenseState.isEnabled) {
                        btnDefenseState.isEnabled = true;
                    }
                    labelType.gameObject.SetActiveRecursively(true);
                    break;
                case EquipmentState.NoAssembling:
                    background.spriteName = "TongYongAnNiu_Lan";
                    label.text = "  装备  ";

                    if (!btnDefenseState.isEnabled) {
                        btnDefenseState.isEnabled = true;
                    }
                    labelType.gameObject.SetActiveRecursively(false);
                    break;
                case EquipmentState.Assembling:
                    background.spriteName = "TongYongAnNiu_JinSe";
                    // Looks up the next grade in the same group, where a positive ID means one
                    // exists. Upgrade is enabled only if the player's grade reaches that grade's
                    // unlockGrade; otherwise the required level is shown and the button disabled.
                    // With no next grade, the label and enabled state keep whatever the previous
                    // mode set.
                    int wid = SpecialEquipData.findSpecialEquipID(currentPlayerSpecialEquip.groupID, currentPlayerSpecialEquip.gradeID + 1);
                    if (wid > 0) {
                        specialEquipStruct = SpecialEquipData.getSpecialEquipData(wid);

                        if (specialEquipStruct.unlockGrade <= GameData.gradeNum) {
                            label.text = "升级";
                            if (!btnDefenseState.isEnabled) {
                                btnDefenseState.isEnabled = true;
                            }
                        } else {
                            if (btnDefenseState.isEnabled) {
                                btnDefenseState.isEnabled = false;
                            }
                            label.text = "    等级 " + specialEquipStruct.unlockGrade + "   ";
                        }
                        labelType.gameObject.SetActiveRecursively(false);
                    }
                    break;
                case EquipmentState.Highest:
                    background.spriteName = "TongYongAnNiu_JinSe";
                    label.text = "最高";

                    if (btnDefenseState.isEnabled) {
                        btnDefenseState.isEnabled = false;
                    }
                    labelType.gameObject.SetActiveRecursively(false);
                    break;
                default:
                    Debug.LogWarning("什么都不是"); 
                    break;
            }
        }
    }
    /// <summary>
    /// Used while another screen is on top; the front and next arrows are not touched, so scrolling
    /// still responds.
    /// </summary>
    public void disableUI() {
        btnDefenseState.isEnabled = false;
        btnSetting.isEnabled = false;
        btnBack.isEnabled = false;
        for (int i = 0; i < btnDefenses.Length; i++) {
            btnDefenses[i].isEnabled = false;
        }
        uiPlayerInfo.disableUI();

    }
    /// <summary>
    /// Besides re-enabling the buttons, this reloads the player info and reruns init, so changes
    /// made while another screen was open show up here.
    /// </summary>
    public void enableUI() {
        btnDefenseState.isEnabled = true;
        btnSetting.isEnabled = true;
        btnBack.isEnabled = true;
        for (int i = 0; i < btnDefenses.Length; i++) {
            btnDefenses[i].isEnabled = true;
        }
        uiPlayerInfo.enableUI();

        uiPlayerInfo.init();
        init();
    }
}
