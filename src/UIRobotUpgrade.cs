/*
 * Shows a robot's current stats next to those of its next grade and lets the player pay gold or
 * diamonds to upgrade it. Awake wires the two buttons, fills the bars and price through init, and
 * puts a 3D model of the robot under a GUI camera anchor. init reruns after each upgrade attempt
 * so the bars and price follow the new grade. A tutorial step can take over the screen: it locks
 * Exit until Upgrade has been pressed, then moves a pointing hand to Exit.
 */
using UnityEngine;
using System.Collections;

public class UIRobotUpgrade : MonoBehaviour
{
    public UIButton btnExit;
    public UIButton btnUpgrade;
    /// <summary>
    /// First UILabel under the upgrade button; init writes the padded price into it.
    /// </summary>
    UILabel btnUpgradeLabel;

    public PlayerRobotStruct playerRobot;

    /// <summary>
    /// Width in pixels that a full stat adds on top of the fixed 14-pixel base of each bar.
    /// </summary>
    float maxRobotDataSpriteLength = 84;
    /// <summary>
    /// Scratch value shared by every bar calculation in init; each stat overwrites it before use.
    /// </summary>
    float robotDataRatio;

    public UILabel currentRobotGrade;
    public UISprite currentRobotBlood;
    public UISprite currentRobotShield;
    public UISprite currentRobotShieldBackSpeed;
    public UISprite currentRobotWalkSpeed;

    public UILabel upgradeRobotGrade;
    public UISprite upgradeRobotBlood;
    public UISprite upgradeRobotShield;
    public UISprite upgradeRobotShieldBackSpeed;
    public UISprite upgradeRobotWalkSpeed;

    public UISprite upgradeRobotBlood_01;
    public UISprite upgradeRobotShield_01;
    public UISprite upgradeRobotShieldBackSpeed_01;
    public UISprite upgradeRobotWalkSpeed_01;

    /// <summary>
    /// Length passed to PublicTools.completionStringCenter when padding the price text.
    /// </summary>
    static int UIBUTTONLABELLENGTH = 10;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no upgrade panel exists.
    /// </summary>
    public static UIRobotUpgrade instance;

    void Awake()
    {
        instance = this;
        UIEventListener.Get(btnUpgrade.gameObject).onClick += OnClickUpgrade;
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
        // The sound handler is added after the logic handler, so it runs second on each click.
        UIEventListener.Get(btnUpgrade.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

        // init reads this robot to find the next grade, so it must be assigned before init is
        // called.
        playerRobot = GameData.currentPlayerRobot;
        btnUpgradeLabel = btnUpgrade.transform.GetComponentInChildren<UILabel>();
        init();

        robot = SingletonDontDestroy<NewGameObject>.Instance.createPlayerShowRobot(GameData.currentPlayerRobot.groupID);
        // Moving every renderer of the model onto the GUI layer lets the UI camera draw it.
        Renderer[] renderList = robot.transform.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderList.Length; i++)
        {
            renderList[i].gameObject.layer = LayerMask.NameToLayer("GUI");
        }
        SingletonDontDestroy<OnGUICameraControl>.Instance.setRobotUpgrade();
        robot.transform.parent = SingletonDontDestroy<OnGUICameraControl>.Instance.currentRobotPostion;
        robot.transform.localPosition = Vector3.zero;
        // Turns off the model's own TrunRobot component and fixes its yaw at 210 degrees.
        robot.gameObject.GetComponent<TrunRobot>().enabled = false;
        robot.transform.localEulerAngles = new Vector3(0, 210, 0);

        StartCoroutine(showNewPlayerLead());
    }
    GameObject robot;

    IEnumerator showNewPlayerLead()
    {
        // Waiting until the end of the first frame means Awake has finished and the panel has been
        // built before the tutorial hand is added.
        yield return new WaitForEndOfFrame();

        // The tutorial runs only while its done flag is 0 and the level-3 entry reports isUnlock
        // == 1.
        if (GameData.isOverNewPlayerLeadRobotUpgrade == 0)
        {
            PlayerLevelStruct pStruct = PlayerLevelData.getPlayerLevelData(3);
            if (pStruct.isUnlock == 1)
            {
                newPlayerLeadRobotChange();
            }
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    void init()
    {
        // The current grade's stats feed both the current bars and the base bars of the upgrade
        // column, so the upgrade column shows the next grade as a longer overlay above today's
        // values.
        PlayerStruct currentRobotStruct = PlayerData.getPlayerData(GameData.currentPlayerRobot.playerID);
        if (currentRobotStruct != null)
        {
            currentRobotGrade.text = "等级  " + currentRobotStruct.gradeID;

            float robotData = currentRobotStruct.bloodNum;
            // Clamping to the largest value in the roster keeps the ratio between 0 and 1. For
            // example, bloodNum 50 with maxRobotBlood 100 gives a ratio of 0.5 and a width of 14 +
            // 0.5 × 84 = 56.
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotBlood);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotBlood;
            currentRobotBlood.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);
            upgradeRobotBlood.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);

            robotData = currentRobotStruct.shieldNum;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotShield);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotShield;
            currentRobotShield.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);
            upgradeRobotShield.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);

            robotData = currentRobotStruct.shieldBackSpeed;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotShieldBackSpeed);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotShieldBackSpeed;
            currentRobotShieldBackSpeed.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);
            upgradeRobotShieldBackSpeed.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);

            robotData = currentRobotStruct.walkSpeed;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotWalkSpeed);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotWalkSpeed;
            currentRobotWalkSpeed.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);
            upgradeRobotWalkSpeed.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength);
        }

		// Next grade is found by group and gradeID + 1; when there is none, the overlays keep
		// their old widths and the button is disabled.
		PlayerStruct upgradeRobotStruct = PlayerData.getPlayerData(PlayerData.findPlayerID(playerRobot.groupID, playerRobot.gradeID + 1));
        if (upgradeRobotStruct != null)
        {
            upgradeRobotGrade.text = "等级  " + upgradeRobotStruct.gradeID;

            float robotData = upgradeRobotStruct.bloodNum;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotBlood);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotBlood;
            // Overlay bars get an extra (int)(84 × 0.05) = 4 pixels, so a stat equal to the
            // current one still shows: 50 of 100 gives 60 against the base bar's 56.
            upgradeRobotBlood_01.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength) + (int)(maxRobotDataSpriteLength * 0.05f);

            robotData = upgradeRobotStruct.shieldNum;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotShield);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotShield;
            upgradeRobotShield_01.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength) + (int)(maxRobotDataSpriteLength * 0.05f);

            robotData = upgradeRobotStruct.shieldBackSpeed;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotShieldBackSpeed);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotShieldBackSpeed;
            upgradeRobotShieldBackSpeed_01.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength) + (int)(maxRobotDataSpriteLength * 0.05f);

            robotData = upgradeRobotStruct.walkSpeed;
            robotData = Mathf.Clamp(robotData, 0, UIRobotsShow.instance.maxRobotWalkSpeed);
            robotDataRatio = robotData / UIRobotsShow.instance.maxRobotWalkSpeed;
            upgradeRobotWalkSpeed_01.width = (int)(14 + robotDataRatio * maxRobotDataSpriteLength) + (int)(maxRobotDataSpriteLength * 0.05f);

            UISprite moneyTypeSprite = btnUpgrade.transform.FindChild("LabelType").GetComponent<UISprite>();

            btnUpgrade.gameObject.GetComponentInChildren<UILabel>().text = " " + upgradeRobotStruct.priceNum + "  ";

            // moneyType 1 means gold, and any other value is treated as diamonds; OnClickUpgrade
            // uses the same split.
            if (upgradeRobotStruct.moneyType == 1)
            {
                moneyTypeSprite.spriteName = "gold_Xiao";
            }
            else
                moneyTypeSprite.spriteName = "zuanShi_Xiao";

            string s = "  " + upgradeRobotStruct.priceNum;
            s = PublicTools.completionStringCenter(s, UIBUTTONLABELLENGTH);
            // Written last, so this padded string is the text the button ends up with.
            btnUpgradeLabel.text = s;
        }
        else
        {
            btnUpgrade.isEnabled = false;
        }

        // Refreshes the player info panel, so currency spent by an upgrade shows up there at once.
        UIPlayerInfo.instance.init();
    }

    //退出
    void OnClickExit(GameObject button)
    {
        // Unity's Destroy takes effect at the end of the frame, so the lines below still run. The
        // tutorial hand is a child of this object and is removed with it.
        Destroy(robot.gameObject);
        Destroy(gameObject);

        //让界面重新显示出来
        if (UIRobotsShow.instance)
            UIRobotsShow.instance.enableUI();

        if(isNewPlayerLeadRobotChange)
        {
            // During the tutorial, leaving this panel is what tells the robots screen that the
            // upgrade step is finished.
            UIRobotsShow.instance.overNewPlayerLeadRobotUpgrade();
        }
    }

    //升级
    void OnClickUpgrade(GameObject button)
    {
        // Looks up the next grade again instead of reusing init's result, because playerRobot may
        // have changed since init last ran.
        PlayerStruct upgradeRobotStruct = PlayerData.getPlayerData(PlayerData.findPlayerID(playerRobot.groupID, playerRobot.gradeID + 1));
        if (upgradeRobotStruct != null)
        {
            // The player's level must reach the next grade's unLockGrade before cost is checked at
            // all.
            if (GameData.gradeNum >= upgradeRobotStruct.unLockGrade)
            {
                if (upgradeRobotStruct.moneyType == 1)
                {
                    if (GameData.goldNum >= upgradeRobotStruct.priceNum)
                    {
                        // The tutorial is marked done before the upgrade and the payment, and only
                        // when the player can afford it.
                        GameData.setOverNewPlayerLeadRobotUpgrade();
                        PlayerRobotData.upgradeRobot(playerRobot);
                        GameData.ReduceGold(upgradeRobotStruct.priceNum);
                    }
                    else
                    {
                        // When the player cannot pay, the currency type is recorded before the
                        // prompt opens, presumably so the shop can open on the right currency.
                        GameData.shopMoneyType = MoneyType.Gold;
                        UIPromptInfo.strInfo = UIControlLevel.strGoldInfo;
                        UIControlLevel.instance.createPromptInfo();
                    }
                }
                else
                {
                    if (GameData.diamondNum >= upgradeRobotStruct.priceNum)
                    {
                        GameData.setOverNewPlayerLeadRobotUpgrade();
                        PlayerRobotData.upgradeRobot(playerRobot);
                        GameData.ReduceDiamond(upgradeRobotStruct.priceNum);
                    }
                    else
                    {
                        GameData.shopMoneyType = MoneyType.Diamond;
                        UIPromptInfo.strInfo = UIControlLevel.strDiamond;
                        UIControlLevel.instance.createPromptInfo();
                    }
                }

                // Runs after both paid and unpaid attempts, redrawing the bars and price for
                // whatever grade playerRobot now has.
                init();
            }
            else
            {
                UIPromptInfo.strInfo = UIControlLevel.strGradeInfo;
                UIControlLevel.instance.createPromptInfo();
            }
        }

        // Any upgrade click during the tutorial, paid or not, ends its upgrade step.
        if(isNewPlayerLeadRobotChange)
        {
            overNewPlayerLeadRobotChange();
        }


		Debug.LogError ("===> UIRobotUpgrade.OnClickUpgrade:");
		// Calls a static Java method through Unity's Android bridge; any exception is caught and
		// ignored, so the click handler does not fail where that class is missing.
		try{
			AndroidJavaClass ajc=new AndroidJavaClass("com.kdivs.KdTool");	
			ajc.CallStatic("showKds","native",7);
		} catch{}
    }
    
    #region 新手指引

    void newPlayerLeadRobotChange()
    {
        isNewPlayerLeadRobotChange = true;

        // Disabling Exit leaves Upgrade as the only way forward during this step.
        btnExit.isEnabled = false;

        hintHand = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
        hintHand.transform.parent = transform;
        hintHand.transform.localScale = Vector3.one;
        // The hand is parented to this panel and placed at a fixed offset from the upgrade button,
        // so it is destroyed together with the panel.
        hintHand.transform.localPosition = btnUpgrade.transform.localPosition + new Vector3(80, -24, 0);
        hintHand.transform.localEulerAngles = Vector3.zero;
    }

    GameObject hintHand;

    void overNewPlayerLeadRobotChange()
    {
        // Upgrade is locked and Exit is unlocked, so the tutorial can only continue by leaving the
        // panel.
        btnUpgrade.isEnabled = false;

        btnExit.isEnabled = true;
        if (null != hintHand)
        {
            hintHand.transform.localScale = Vector3.one;
            hintHand.transform.localPosition = btnExit.transform.localPosition + new Vector3(40, -24, 0);
            hintHand.transform.localEulerAngles = Vector3.zero;
        }
    }
    
    /// <summary>
    /// Checked by both click handlers; once set, it stays true for the life of this panel.
    /// </summary>
    bool isNewPlayerLeadRobotChange;
    #endregion
}
