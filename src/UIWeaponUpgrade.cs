/*
 * Runs the weapon-upgrade panel for the weapon in GameData.currentWeanponNature. Awake opens the
 * panel area through OnGUICameraControl, spawns a 3D model of the weapon by emitter type onto the
 * GUI layer, and may start the tutorial hand hint. It then calls init, which shows the current and
 * next grade's stats and the price. OnClickUpgrade re-derives the next grade, checks the level and
 * the gold or diamonds, then either upgrades and charges or opens a prompt, and reruns init.
 * OnClickExit tears the panel and model down and hands control back to UIWeaponsShow.
 */
using UnityEngine;
/// <summary>
/// UpBoxSmall类型的UI
/// 武器升级
/// </summary>
public class UIWeaponUpgrade : MonoBehaviour {
    public UIButton btnExit;
    public UIButton btnUpgrade;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers can test whether a panel is open.
    /// </summary>
    public static UIWeaponUpgrade instance;

    public UISprite currentGrade;
    public UISprite upgradeGrade;

    public WeaponDataShow currentWeaponDataShow;
    public WeaponDataShow upgradeWeaponDataShow;

    /// <summary>
    /// The 3D model built in Awake. It stays null for NULLEmitter or an unlisted emitter type,
    /// which the enable, disable and prompt paths check for.
    /// </summary>
    private GameObject weaponEquipment;
    private GameObject handHint;
    /// <summary>
    /// Set only by newPlayerLeadChange, marking that this visit runs the upgrade tutorial step.
    /// </summary>
    private bool isNewPlayerLeadChange = false;
    void Awake() {
        instance = this;
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
        UIEventListener.Get(btnUpgrade.gameObject).onClick += OnClickUpgrade;

        UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnUpgrade.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

        // Shows the small panel area on the GUI camera; OnClickExit hides it again.
        SingletonDontDestroy<OnGUICameraControl>.Instance.OpenHideUpboxSmall();

        //创建武器装备
        if (null == weaponEquipment) {
            switch (GameData.currentWeanponNature.weaponEmiiterType) {
                case WeaponEmitterType.NULLEmitter:
                    break;
                case WeaponEmitterType.GunEmitter:
                    weaponEquipment = SingletonDontDestroy<NewGameObject>.Instance.createWeaponEquipmentGun(GameData.currentWeanponNature.weaponEquipmentID);
                    break;
                case WeaponEmitterType.LaserEmitter:
                    weaponEquipment = SingletonDontDestroy<NewGameObject>.Instance.createWeaponEquipmentLaser(GameData.currentWeanponNature.weaponEquipmentID);
                    break;
                case WeaponEmitterType.MissileEmitter:
                    weaponEquipment = SingletonDontDestroy<NewGameObject>.Instance.createWeaponEquipmentMissile(GameData.currentWeanponNature.weaponEquipmentID);
                    break;
                default:
                    break;
            }
        }
        if (null != weaponEquipment) {
            // The model is parented at the camera control's weapon position, and every object with
            // a Renderer below it is moved to the GUI layer too, so the whole model sits on that
            // layer, not only its root.
            weaponEquipment.transform.parent = SingletonDontDestroy<OnGUICameraControl>.Instance.weaponEquipmentPosition;
            weaponEquipment.gameObject.layer = LayerMask.NameToLayer("GUI");
            Renderer[] weaponEquipments = weaponEquipment.transform.GetComponentsInChildren<Renderer>();
            if (weaponEquipments != null) {
                for (int i = 0; i < weaponEquipments.Length; i++) {
                    weaponEquipments[i].gameObject.layer = LayerMask.NameToLayer("GUI");
                }
            }
            // Offset one unit along local x and turned to a fixed world angle for display.
            weaponEquipment.transform.localPosition = Vector3.right;
            weaponEquipment.transform.eulerAngles = new Vector3(12f, 250, 0);
            SingletonDontDestroy<OnGUICameraControl>.Instance.setRobotWeaponUpgrade(); //隐藏阿奇家园link
        }
        //如果玩家是新手，并且是第一次到武器界面
        //新手引导，在武器升级按钮旁边显示手形
        if (GameData.isOverNewPlayerLeadWeaponUpgrade == 0) {
            PlayerLevelStruct playerLevelStruct = PlayerLevelData.getPlayerLevelData(2);
            if (playerLevelStruct.isUnlock == 1) {
                newPlayerLeadChange();
            }
        }

        init();
    }
    /// <summary>
    /// Refreshes the panel from GameData and runs from Awake and after each upgrade click. It only
    /// ever disables btnUpgrade, so a button disabled here stays so until enableUI.
    /// </summary>
    void init() {
        Debug .Log ("====> UIWeaponUpgrade.init");
        // Calls a static Java method through AndroidJavaClass; any exception is swallowed so the
        // panel still fills in.
        try {
            AndroidJavaClass jc = new AndroidJavaClass("com.selrobex.KdTool");
            jc.CallStatic("showKds", "native", 7);
        }	catch {
        
        }
        //如果为S级则武器升级按钮无法点击
        if (GameData.currentWeanponNature.weaponGrade == WeaponGrade.S) {
            btnUpgrade.isEnabled = false;
        }
        //当前武器信息
        PlayerWeapon playerWeapon = GameData.currentWeanponNature;
        WeaponStruct weaponStruct = WeaponData.getWeaponData(playerWeapon.weaponID);
        currentGrade.spriteName = "升级" + playerWeapon.weaponGrade;
        currentGrade.MakePixelPerfect();
        currentWeaponDataShow.setWeaponShow(weaponStruct);

        //可升级的下一级武器
        weaponStruct = WeaponData.getWeaponData(WeaponData.getWeaponID(playerWeapon.weaponNatureID, (int)playerWeapon.weaponGrade + 1));
        if (weaponStruct != null) {
            WeaponGrade weaponGrade = (WeaponGrade)((int)playerWeapon.weaponGrade + 1);
            upgradeGrade.spriteName = "升级" + weaponGrade;
            upgradeGrade.MakePixelPerfect();

            upgradeWeaponDataShow.setWeaponShow(weaponStruct);

            //升级需要的价格
            UISprite LabelType = btnUpgrade.transform.FindChild("LabelType").GetComponent<UISprite>();
            UILabel label = btnUpgrade.gameObject.GetComponentInChildren<UILabel>();

            label.text = " " + weaponStruct.price + "  ";
            // A buyMoneyType of 1 shows the gold icon and any other value the diamond icon,
            // matching the currency OnClickUpgrade charges.
            if (weaponStruct.buyMoneyType == 1) {
                LabelType.spriteName = "gold_Xiao";
            } else {
                LabelType.spriteName = "zuanShi_Xiao";
            }

        } else {
            btnUpgrade.isEnabled = false;
        }
        // Refreshes the money display on the weapons screen, so UIWeaponsShow.instance must exist
        // while this panel is open.
        UIWeaponsShow.instance.uiPlayerInfo.init();
    }
    /// <summary>
    /// Any destruction of the panel also removes the model and resets the camera-control state set
    /// in Awake, then clears instance.
    /// </summary>
    void OnDestroy() {
        Destroy(weaponEquipment);
        Destroy(this.gameObject);
        SingletonDontDestroy<OnGUICameraControl>.Instance.setCloseRobotWeaponUpgrade();  //显示阿奇家园link
        instance = null;
    }
    /// <summary>
    /// 退出当前界面
    /// </summary>
    /// <param name="button"></param>
    void OnClickExit(GameObject button) {
        SingletonDontDestroy<OnGUICameraControl>.Instance.HideHideUpboxSmall();

        // With an unknown emitter type weaponEquipment stays null, and Destroy passes over it.
        Destroy(weaponEquipment);
        Destroy(this.gameObject);
        SingletonDontDestroy<OnGUICameraControl>.Instance.setCloseRobotWeaponUpgrade();  //显示阿奇家园link
        // The weapons screen is re-enabled, and if this visit ran the tutorial, UIWeaponsShow is
        // told the upgrade step is over.
        UIWeaponsShow.instance.enableUI();
        if (isNewPlayerLeadChange) {
            UIWeaponsShow.instance.overPlayerLeadWeaponUpgrade();
        }
    }
    /// <summary>
    /// 进行升级操作
    /// </summary>
    /// <param name="button"></param>
    void OnClickUpgrade(GameObject button) {
        Debug.LogError("===> UIWeaponUpgrade.OnClickUpgrade:");
        //可升级的下一级武器
        int wid = WeaponData.getWeaponID(GameData.currentWeanponNature.weaponNatureID, (int)GameData.currentWeanponNature.weaponGrade + 1);
        WeaponStruct weaponStruct = WeaponData.getWeaponData(wid);
        Debug.Log(wid);
        if (weaponStruct != null) {
            if (GameData.gradeNum >= weaponStruct.unlockGrade) {
                //升级需要的价格
                if (weaponStruct.buyMoneyType == 1) {
                    if (GameData.goldNum >= weaponStruct.price) {
                        PlayerWeaponData.upgradeWeapon(GameData.currentWeanponNature);
                        GameData.ReduceGold(weaponStruct.price);
                    } else {
                        UIPromptInfo.strInfo = UIControlLevel.strGoldInfo;
                        GameData.shopMoneyType = MoneyType.Gold;
                        UIControlLevel.instance.createPromptInfo();
                        // The model, if there is one, is hidden so it does not draw over the prompt.
                        if (null != weaponEquipment) weaponEquipment.gameObject.SetActiveRecursively(false);
                    }
                } else {
                    if (GameData.diamondNum >= weaponStruct.price) {
                        PlayerWeaponData.upgradeWeapon(GameData.currentWeanponNature);
                        GameData.ReduceDiamond(weaponStruct.price);
                    } else {
                        UIPromptInfo.strInfo = UIControlLevel.strDiamond;
                        GameData.shopMoneyType = MoneyType.Diamond;
                        UIControlLevel.instance.createPromptInfo();
                        if (null != weaponEquipment) weaponEquipment.gameObject.SetActiveRecursively(false);
                    }
                }
            } else {
                UIPromptInfo.strInfo = UIControlLevel.strGradeInfo;
                UIControlLevel.instance.createPromptInfo();
            }
        }
        
        // The tutorial step is marked finished after any upgrade click, whether or not the upgrade
        // went through. Then the hand moves to the exit button and init shows the new grade.
        GameData.setOverNewPlayerLeadWeaponUpgrade();
        if (isNewPlayerLeadChange) {
            overPlayerLeadChange();
        }
        init();
    }

    /// <summary>
    /// Reverse of disableUI: both buttons and the model, if there is one, come back.
    /// </summary>
    public void enableUI() {
        btnExit.isEnabled = true;
        btnUpgrade.isEnabled = true;
        if (null != weaponEquipment) weaponEquipment.SetActiveRecursively(true);
    }
    public void disableUI() {
        btnExit.isEnabled = false;
        btnUpgrade.isEnabled = false;
        if (null != weaponEquipment) weaponEquipment.SetActiveRecursively(false);
    }

    /// <summary>
    /// Tutorial start locks the exit button and parents a hand hint to this panel, 80 units right
    /// and 24 down from the upgrade button.
    /// </summary>
    public void newPlayerLeadChange() {
        isNewPlayerLeadChange = true;
        btnExit.isEnabled = false;
        handHint = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
        if (null != handHint) {
            handHint.transform.parent = transform;
            handHint.transform.localScale = Vector3.one;
            handHint.transform.localPosition = btnUpgrade.transform.localPosition + new Vector3(80, -24, 0);
            handHint.transform.localEulerAngles = Vector3.zero;
        }
    }
    /// <summary>
    /// Tutorial end disables everything, model included, then re-enables only exit and moves the
    /// hand beside it, 40 right and 24 down.
    /// </summary>
    public void overPlayerLeadChange() {
        disableUI();
        btnExit.isEnabled = true;
        if (handHint != null) {
            handHint.transform.localScale = Vector3.one;
            handHint.transform.localPosition = btnExit.transform.localPosition + new Vector3(40, -24, 0);
            handHint.transform.localEulerAngles = Vector3.zero;
        }
        
    }


}
