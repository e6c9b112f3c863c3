/*
 * Shows the upgrade panel for the special equipment held in GameData.currentPlayerSpecialEquip:
 * its icon, current and next grade badges, current and next effect percentages, and a gold-priced
 * upgrade button. Awake wires the buttons and calls init, which redraws everything and runs again
 * after every upgrade attempt. Closing destroys the panel and calls enableUI on
 * UISpecialEquipsShow.
 */
using UnityEngine;

/// <summary>
/// UISpecialDevice
/// 整机升级类
/// </summary>
public class UISpecialEquipUpgrade : MonoBehaviour
{
    public UIButton btnUpgrade;

    public UIButton btnExit;

    public UISprite currentSpecialEquipment;

    //当前背景
    public UISprite spriteOldgrade;

    //升级后背景
    public UISprite spriteUpgrade;

    public UILabel currentPercentage;
    public UILabel upgradePercentage;

    public PlayerSpecialEquipStruct playerSpecialEquip;

    /// <summary>
    /// Indexed by groupID minus one, so only groupIDs 1 through 9 have an icon.
    /// </summary>
    private string[] specialEquipmentNames = 
    { 
        "JiShaHuiFu",
        "ZiDongHuiXue" ,
        "ShouHuXueLiang" ,
        "DaoDanShangHai" ,
        "TiShengJingYan" ,
        "jiangLi" ,
        "JiGuangJianSu" ,
        "YanChangShiJian" ,
        "JiPao2XShangHai" 
    };

    public static UISpecialEquipUpgrade instance;
    


    void Awake()
    {
        instance = this;
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
        UIEventListener.Get(btnUpgrade.gameObject).onClick += OnClickUpgrade;
        UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnUpgrade.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

        playerSpecialEquip = GameData.currentPlayerSpecialEquip;

        init();
    }

    void OnDestroy()
    {
        instance = null;
    }

    void init()
    {
        Debug.Log("====> UISpecialEquipUpgrade.init");
        try
        {
            // Static Java call whose exceptions are swallowed so the panel still draws when it
            // fails.
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            jc.CallStatic("showKds", "native", 7);
        }
        catch { }

        currentSpecialEquipment.spriteName = specialEquipmentNames[playerSpecialEquip.groupID - 1];

        // The badge sprite name is the prefix plus the grade's enum name; the next grade is one
        // step up, and values past 5 become WeaponGrade.S.
        WeaponGrade currentWeaponGrade = (WeaponGrade)playerSpecialEquip.gradeID;
        spriteOldgrade.spriteName = "升级" + currentWeaponGrade.ToString();
        spriteOldgrade.MakePixelPerfect();
        currentWeaponGrade++;
        if ((int)currentWeaponGrade > 5)
        {
            currentWeaponGrade = WeaponGrade.S;
        }
        spriteUpgrade.spriteName = "升级" + currentWeaponGrade.ToString();
        spriteUpgrade.MakePixelPerfect();
        SpecialEquipStruct specialEquip = SpecialEquipData.getSpecialEquipData(playerSpecialEquip.specialEquipID);
        currentPercentage.text = specialEquip.effectTypeNum + "%";

        // 增加辅助按钮的状态
        specialEquip = SpecialEquipData.getSpecialEquipData(SpecialEquipData.findSpecialEquipID(playerSpecialEquip.groupID, playerSpecialEquip.gradeID + 1));

        UISprite labelType = btnUpgrade.transform.FindChild("LabelType").GetComponent<UISprite>();
        UILabel btnLabel = btnUpgrade.gameObject.GetComponentInChildren<UILabel>();

        if (specialEquip != null)
        {
            upgradePercentage.text = specialEquip.effectTypeNum + "%";
            // Unlocked: show the gold icon and price; locked: hide the icon and show the required
            // grade on a disabled button.
            if (specialEquip.unlockGrade <= GameData.gradeNum)
            {
                labelType.gameObject.SetActiveRecursively(true);
                btnLabel.text = "   " + specialEquip.upgradePirce;
                if (!btnUpgrade.isEnabled)
                {
                    btnUpgrade.isEnabled = true;
                }
            }
            else
            {
                labelType.gameObject.SetActiveRecursively(false);
                if (btnUpgrade.isEnabled)
                {
                    btnUpgrade.isEnabled = false;
                }
                btnLabel.text = "    等级 " + specialEquip.unlockGrade + "   ";
            }
        }
        else
        {
            // The top grade has no next one: nothing to buy.
            labelType.gameObject.SetActiveRecursively(false);
            btnLabel.text = "最高";
            btnUpgrade.isEnabled = false;
        }
        
        // Refreshes the shared player-info panel so the gold total reflects any purchase.
        UIPlayerInfo.instance.init();
    }

    void OnClickExit(GameObject button)
    {
        Destroy(gameObject);
        // Hands control back to the equipment list, whose buttons are re-enabled from their saved
        // flags.
        UISpecialEquipsShow.instance.enableUI();
    }

    void OnClickUpgrade(GameObject button)
    {
        Debug.LogError("===> UISpecialEquipUpgrade.OnClickUpgrade:");
        int ID = SpecialEquipData.findSpecialEquipID(playerSpecialEquip.groupID, playerSpecialEquip.gradeID + 1);
        // No entry for the next grade means nothing to buy, so it returns without redrawing.
        if (ID <= 0)
        {
            return;
        }

        SpecialEquipStruct specialEquip = SpecialEquipData.getSpecialEquipData(ID);
        // Upgrades are paid only in gold; too little gold opens the gold prompt instead.
        if (specialEquip.upgradePirce <= GameData.goldNum)
        {
            PlayerSpecialEquipData.upgradeSpecialEquip(playerSpecialEquip);
            GameData.ReduceGold(specialEquip.upgradePirce);
        }
        else
        {
            UIPromptInfo.strInfo = UIControlLevel.strGoldInfo;
            UIControlLevel.instance.createPromptInfo();
        }
        // Redraws after either outcome so the badges, percentages and price match the new grade.
        init();
    }
}
