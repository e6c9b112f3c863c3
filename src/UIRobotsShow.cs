/*
 * Drives a robot-browsing screen: it steps through robots by group ID, rebuilds a 3D preview and
 * stat bars for the shown robot, and turns one state button into a lock, buy, equip, upgrade or
 * max-grade control. Awake wires the buttons, reads the equipped robot from GameData, looks up its
 * neighbours at groupID minus and plus one, and calls setNewRobot, which ends in setRobotState;
 * every navigation, purchase or equip repeats that path. The current, front and next robots form a
 * sliding window shared by the click handlers and the tutorial methods. disableUI saves the five
 * buttons' enabled flags before greying them, and enableUI restores them, so enableUI needs an
 * earlier disableUI. Tutorial methods lock the screen down to one button and place a hint hand
 * beside it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIRobotsShow:机器展示界面UI.
/// </summary>
public class UIRobotsShow : MonoBehaviour {

    #region Instance

    /// <summary>
    /// Set in Awake and cleared in OnDestroy and newPlayerDestroy, so other screens can reach the
    /// live instance or see null once it is gone.
    /// </summary>
    public static UIRobotsShow instance;

    #endregion

    #region Variables and events

    //机器状态
    EquipmentState currentEquipmentState = EquipmentState.Assembling;

    //下个页面按钮
    public UIButton btnNext;

    //前个页面按钮
    public UIButton btnFront;

    //设置页面按钮
    public UIButton btnSetting;

    //返回按钮
    public UIButton btnBack;

    //当前机器的状态
    public UIButton btnRobotState;

    //机器
    GameObject robot;
    [HideInInspector]
    public List<PlayerRobotStruct> listPlayerRobots = new List<PlayerRobotStruct>();

    //机器数据
    public UISprite robotBlood;
    public UISprite robotShield;
    public UISprite robotShieldBackSpeed;
    public UISprite robotWalkSpeed;
    public UISprite robotJump;       //跳跃
    public UISprite robotPush;       //推撞
    public UILabel  robotInfo;
    /// <summary>
    /// A bar's width is baseRobotSpriteLength plus maxRobotSpriteLength times the stat ratio, so it
    /// runs from 80 to 210; bloodNum 125000 of 250000 gives ratio 0.5 and width 80 + 65 = 145.
    /// </summary>
    public float maxRobotSpriteLength = 130.0f;
    public float baseRobotSpriteLength = 80.0f;
    public Transform robotCenter;

    /// <summary>
    /// Stat caps used to normalise the bars; setNewRobot clamps each stat to zero through its cap,
    /// so a bar never passes full width.
    /// </summary>
    [HideInInspector]
    public float maxRobotBlood = 250000;
    [HideInInspector]
    public float maxRobotShield = 250000;
    [HideInInspector]
    public float maxRobotShieldBackSpeed = 3000;
    [HideInInspector]
    public float maxRobotWalkSpeed = 30;

    /// <summary>
    /// Window of three robots: the front and next slots hold the entries at groupID minus and plus
    /// one, and null means none exists there.
    /// </summary>
    PlayerRobotStruct currentPlayerRobot;
    PlayerRobotStruct nextPlayerRobot;
    PlayerRobotStruct frontPlayerRobot;

    //玩家等级玩家金钱和钻石显示
    UIPlayerInfo uiPlayerInfo;

    GameObject uiHintHand;
    
    /// <summary>
    /// Character width that completionStringCenter pads button captions to.
    /// </summary>
    static int UIBUTTONLABELLENGTH = 7;

    /// <summary>
    /// After setNewRobot this holds the last ratio it computed, which is the walk-speed ratio.
    /// </summary>
    [HideInInspector]
    public float currentRobotDataRatio = 0;

    /// <summary>
    /// Flags saved by disableUI in the order next, front, setting, back, state; enableUI reads them
    /// back by those same indices.
    /// </summary>
    List<bool> currentBtnEnables = new List<bool>();

    //是否进入新手状态
    bool isStartNewPlayerLead = false;

    #endregion

    void Awake()
    {
        instance = this;
        
        UIEventListener.Get(btnFront.gameObject).onClick     += OnClickFront;
        UIEventListener.Get(btnNext.gameObject).onClick      += OnClickNext;
        UIEventListener.Get(btnBack.gameObject).onClick      += OnClickBack;
        UIEventListener.Get(btnSetting.gameObject).onClick   += OnClickSetting;
        UIEventListener.Get(btnRobotState.gameObject).onClick += OnClickRobotState;

        // The state button gets no shared click sound here because OnClickRobotState plays a sound
        // chosen per state.
        UIEventListener.Get(btnFront.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnNext.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnBack.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
        UIEventListener.Get(btnSetting.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;

        currentPlayerRobot = GameData.currentPlayerRobot;
        // A null neighbour means no robot at that group ID, so its arrow starts disabled and the
        // handlers never step onto null.
        frontPlayerRobot = PlayerRobotData.getPlayerRobotData(currentPlayerRobot.groupID - 1);
        nextPlayerRobot = PlayerRobotData.getPlayerRobotData(currentPlayerRobot.groupID + 1);

        if (frontPlayerRobot == null)
        {
            btnFront.isEnabled = false;
        }

        if (nextPlayerRobot == null)
        {
            btnNext.isEnabled = false;
        }

        // 创建玩家等级及装备界面
        GameObject PlayerInfo = SingletonDontDestroy<NewGameObject>.Instance.createUIPlayerInfo();
        // Parented under this screen with unit scale so it shows and is destroyed with it.
        PlayerInfo.transform.parent = transform;
        PlayerInfo.transform.localScale = new Vector3(1, 1, 1);
        uiPlayerInfo = PlayerInfo.transform.GetComponent<UIPlayerInfo>();

        //将机器显示屋子内机器图标也同时设定为显示的机器图标
        Singleton<HouseSenceControl>.Instance.setRobotsShowPosition();

        //创建机器
        setNewRobot();

        //新手引导
        if (GameData.isOverNewPlayerLeadRobotBuy == 0)
        {
            // The purchase tutorial runs only while it is unfinished and level entry 3 is
            // unlocked.
            if (PlayerLevelData.getPlayerLevelData(3).isUnlock == 1)
            {
                newPlayerLeadRobotBuy();
            }
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        // On Android the Escape key is the system back key and acts like the back button; Update
        // stops while disableUI has the script disabled.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickBack(null);
            }
        }	
    }

    void OnClickBack(GameObject button)
    {
        // Does nothing without a UIControlLevel; otherwise the preview robot and this screen are
        // destroyed before the robot house is rebuilt.
        if (UIControlLevel.instance)
        {
            Destroy(robot.gameObject);
            Destroy(gameObject);
            UIControlLevel.instance.createRobotHouse();
        }
    }

    void OnClickSetting(GameObject button)
    {
        if (UIControlLevel.instance)
        {
            UIControlLevel.instance.createSetting();
            // Leaves this screen's buttons disabled behind the settings screen until enableUI is
            // called.
            disableUI();
        }
    }

    void OnClickShop(GameObject button)
    {
        if (UIControlLevel.instance)
        {
            UIControlLevel.instance.createShop();
            disableUI();
        }
    }

    void OnClickFront(GameObject button)
    {
        Debug.Log("====> UIRobotsShow.OnClickFront");
        // Calls a static Java method through AndroidJavaClass; any exception, such as on a
        // platform without that class, is swallowed so navigation still runs.
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool"))
            jc.CallStatic("showKds", "native", 6);
        }
        catch
        {
        }

        // After stepping back there is always a robot ahead, so Next comes back on.
        if (!btnNext.isEnabled)
        {
            btnNext.isEnabled = true;
        }

        // Shifts the window one step back: the old current robot becomes next and the old front
        // becomes current; the button is disabled when front is null, so current is never set to
        // null here.
        nextPlayerRobot = currentPlayerRobot;
        currentPlayerRobot = frontPlayerRobot;

        frontPlayerRobot = PlayerRobotData.getPlayerRobotData(currentPlayerRobot.groupID - 1);
        if (frontPlayerRobot == null)
        {
            btnFront.isEnabled = false;
        }
        setNewRobot();
    }

    void OnClickNext(GameObject button)
    {
        Debug.Log("====> UIRobotsShow.OnClickNext");
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool"))
            jc.CallStatic("showKds", "native", 6);
        }
        catch
        {
        }

        // After stepping forward there is always a robot behind, so Front comes back on.
        if (!btnFront.isEnabled)
        {
            btnFront.isEnabled = true;
        }
        // Mirror of OnClickFront: the old current becomes front, the old next becomes current, and
        // only the new next is looked up.
        frontPlayerRobot = currentPlayerRobot;
        currentPlayerRobot = nextPlayerRobot;

        nextPlayerRobot = PlayerRobotData.getPlayerRobotData(currentPlayerRobot.groupID + 1);
        if (nextPlayerRobot == null)
        {
            btnNext.isEnabled = false;
        }
        setNewRobot();
    }

    void OnClickRobotState(GameObject button)
    {
        Debug.Log("====>UIRobotsShow.OnClickRobotState");
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool"))
            jc.CallStatic("showKds", "native", 7);
        }
        catch
        {

        }
        PlayerStruct playerData;
        switch (currentEquipmentState)
        {
            // Buying needs the player grade to reach unLockGrade; moneyType 1 pays in gold and any
            // other value in diamonds.
            case EquipmentState.NoPurchase:
                SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound(null);
                playerData = PlayerData.getPlayerData(currentPlayerRobot.playerID);
                if (GameData.gradeNum >= playerData.unLockGrade)
                {
                    if (playerData.moneyType == 1) //买需要花金币
                    {
                        if (GameData.goldNum >= playerData.priceNum)
                        {
                            // On enough funds: mark the tutorial purchase done, record the robot
                            // as bought, deduct the price and log the store event.
                            GameData.setOverNewPlayerLeadRobotBuy();
                            PlayerRobotData.setBuyState(currentPlayerRobot);
                            GameData.ReduceGold(playerData.priceNum);
                            FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, 0, currentPlayerRobot.groupID);
                        }
                        else
                        {
                            // Too little money: disable this screen, tell the prompt and shop
                            // which currency is short, open the prompt, and return so the state
                            // button is not redrawn.
                            disableUI();
                            UIPromptInfo.strInfo = UIControlLevel.strGoldInfo;
                            GameData.shopMoneyType = MoneyType.Gold;
                            UIControlLevel.instance.createPromptInfo();
                            return;
                        }
                    }
                    else
                    {
                        if (GameData.diamondNum >= playerData.priceNum)
                        {
                            GameData.setOverNewPlayerLeadRobotBuy();
                            PlayerRobotData.setBuyState(currentPlayerRobot);
                            GameData.ReduceDiamond(playerData.priceNum);
                            FlurryRecordControl.FlurryRecord(FlurryTitleID.Store, 0, currentPlayerRobot.groupID);
                        }
                        else
                        {
                            disableUI();
                            UIPromptInfo.strInfo = UIControlLevel.strDiamond;
                            GameData.shopMoneyType = MoneyType.Diamond;
                            UIControlLevel.instance.createPromptInfo();
                            return;
                        }
                    }
                }
                else
                {
                    UIPromptInfo.strInfo = UIControlLevel.strGradeInfo;
                    UIControlLevel.instance.createPromptInfo();
                }
                // Refreshes the money display and redraws the button from the new buy state, after
                // a purchase or the grade prompt; the money prompt returned above.
                uiPlayerInfo.init();
                setRobotState();
                break;
            case EquipmentState.NoAssembling:
                SingletonDontDestroy<PlaySoundControl>.Instance.OnUIChangePlaySound(null);
                // Makes the shown robot the equipped one; setRobotState then sees matching group
                // IDs and switches to Assembling or Highest.
                if (currentPlayerRobot != null)
                {
                    GameData.setCurrentPlayerRobot(currentPlayerRobot);
                }
                setRobotState();
                break;
            case EquipmentState.Assembling:
                SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound(null);

                // Opens the upgrade screen, drops any tutorial hint hand and disables this screen
                // underneath it; Lock and Highest have no case because their button is disabled.
                UIControlLevel.instance.createRobotUpgrade();

                if (uiHintHand)
                {
                    Destroy(uiHintHand.gameObject);
                }
                disableUI();
                break;
        }
    }

    void setNewRobot()
    {
        // The previous preview is destroyed before a new one is built for the current group ID.
        Destroy(robot);
        robot = SingletonDontDestroy<NewGameObject>.Instance.createPlayerShowRobot(currentPlayerRobot.groupID);
        
        TrunRobot trunRobot = robot.gameObject.GetComponent<TrunRobot>();

        // Every preview is placed at the same world position with zero rotation.
        robot.transform.position = new Vector3(3.0f, 0.8f, 7.0f);
        robot.transform.eulerAngles = new Vector3(0, 0, 0);

        PlayerStruct playerData = PlayerData.getPlayerData(currentPlayerRobot.playerID);

        if (trunRobot)
        {
            // Robots whose TrunRobot is a jump robot get the jump icon lit and push greyed; others
            // the reverse.
            if (trunRobot.isJumpRobot)
            {
                robotPush.color = Color.gray;
                robotJump.color = Color.white;
            }
            else
            {
                robotPush.color = Color.white;
                robotJump.color = Color.gray;
            }
        }

        // Each of the four stats is clamped to zero through its cap, divided by the cap, and
        // mapped to a width; a walkSpeed of 40 clamps to 30 and gives the full width of 210.
        float robotData = playerData.bloodNum;
        robotData = Mathf.Clamp(robotData, 0, maxRobotBlood);
        currentRobotDataRatio = robotData / maxRobotBlood;
        robotBlood.width = (int)(baseRobotSpriteLength + maxRobotSpriteLength * currentRobotDataRatio);

        robotData = playerData.shieldNum;
        robotData = Mathf.Clamp(robotData, 0, maxRobotShield);
        currentRobotDataRatio = robotData / maxRobotShield;
        robotShield.width = (int)(baseRobotSpriteLength + maxRobotSpriteLength * currentRobotDataRatio);

        robotData = playerData.shieldBackSpeed;
        robotData = Mathf.Clamp(robotData, 0, maxRobotShieldBackSpeed);
        currentRobotDataRatio = robotData / maxRobotShieldBackSpeed;
        robotShieldBackSpeed.width = (int)(baseRobotSpriteLength + maxRobotSpriteLength * currentRobotDataRatio);

        robotData = playerData.walkSpeed;
        robotData = Mathf.Clamp(robotData, 0, maxRobotWalkSpeed);
        currentRobotDataRatio = robotData / maxRobotWalkSpeed;
        robotWalkSpeed.width = (int)(baseRobotSpriteLength + maxRobotSpriteLength * currentRobotDataRatio);

        string currentInfo = playerData.playerDecribe;
        if (playerData != null)
        {
            // The description must hold a '|' between title and body, or taking element 1 of the
            // split throws; title is padded to 15 characters and body to 60.
            string infoTitle = currentInfo.Split('|')[0];
            string infoBody = currentInfo.Split('|')[1];
            infoTitle = PublicTools.completionString(infoTitle + ":",15) + "\n";
            infoBody = PublicTools.completionString(infoBody, 60);
            currentInfo = infoTitle + infoBody;
            robotInfo.text = currentInfo;
        }

        setRobotState();
    }

    void setRobotState()
    {
        PlayerStruct playerData = PlayerData.getPlayerData(currentPlayerRobot.playerID);
        // The shown robot is the equipped one: it can be upgraded until gradeID reaches
        // ROBOTMAXGRADE, then it is Highest.
        if (GameData.currentPlayerRobot.groupID == currentPlayerRobot.groupID)
        {
            if (GameData.ROBOTMAXGRADE <= currentPlayerRobot.gradeID)  //已经最高等级了
            {
                currentEquipmentState = EquipmentState.Highest;
            }
            else
            {
                currentEquipmentState = EquipmentState.Assembling;
            }
        }
        else
        {
            // buyState 0 means not owned: Lock while unLockGrade is above the player grade,
            // otherwise NoPurchase; any owned robot is NoAssembling.
            if ((int)currentPlayerRobot.buyState == 0)
            {
                if (playerData != null)
                {
                    if (playerData.unLockGrade > GameData.gradeNum) //未解锁状态
                    {
                        currentEquipmentState = EquipmentState.Lock;
                    }
                    else
                    {
                        currentEquipmentState = EquipmentState.NoPurchase;
                    }
                }
                else
                {
                    // State is left as it was when the player data is missing.
                    Debug.LogWarning("获取PlayerData数据出错了");
                }
            }
            else
            {
                currentEquipmentState = EquipmentState.NoAssembling;
            }
        }
        // The button needs children named LabelType (currency icon) and Background, and a UILabel
        // somewhere below it.
        UISprite labelType = btnRobotState.transform.FindChild("LabelType").GetComponent<UISprite>();
        UISprite Background = btnRobotState.transform.FindChild("Background").GetComponent<UISprite>();
        UILabel btnLabel = btnRobotState.gameObject.GetComponentInChildren<UILabel>();
        string completionString = string.Empty;
        switch (currentEquipmentState)
        {
            case EquipmentState.Lock:  //要解锁状态
                #region     
                Background.spriteName = "TongYongAnNiu_Lvc";
                // Lock shows the required grade on a disabled button with the currency icon
                // hidden.
                completionString = "等级 " + playerData.unLockGrade;
                completionString = PublicTools.completionStringCenter(completionString, UIBUTTONLABELLENGTH);
                btnLabel.text = completionString;
                if (btnRobotState.isEnabled)
                {
                    btnRobotState.isEnabled = false;
                }
                labelType.gameObject.SetActiveRecursively(false);
                #endregion
                break;
            case EquipmentState.NoPurchase: //购买状态
                #region
                Background.spriteName = "TongYongAnNiu_Lvc";
                // Leading spaces leave room for the currency icon drawn over the caption.
                completionString = "  " + playerData.priceNum;

                completionString = PublicTools.completionStringCenter(completionString, UIBUTTONLABELLENGTH);
                btnLabel.text = completionString;
                if (!btnRobotState.isEnabled)
                {
                    btnRobotState.isEnabled = true;
                }
                labelType.gameObject.SetActiveRecursively(true);
                // The icon follows the same moneyType rule that OnClickRobotState uses to charge
                // gold or diamonds.
                if (playerData.moneyType == 1)
                {
                    labelType.spriteName = "gold_Xiao";
                }
                else
                {
                    labelType.spriteName = "zuanShi_Xiao";
                }
                #endregion
                break;
            case EquipmentState.NoAssembling: //装备状态
                #region
                Background.spriteName = "TongYongAnNiu_Lan";
                btnLabel.text = "  装备  ";
                if (!btnRobotState.isEnabled)
                {
                    btnRobotState.isEnabled = true;
                }
                labelType.gameObject.SetActiveRecursively(false);

                labelType.gameObject.SetActiveRecursively(false);
                // In the tutorial a purchase leads here, so the hint moves on to equipping the new
                // robot.
                if (isStartNewPlayerLead)
                {
                    UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.EquipRobot);
                }
                break;
            #endregion
            case EquipmentState.Assembling: //升级状态
                #region
                Background.spriteName = "TongYongAnNiu_JinSe";
                completionString = "升级";
                completionString = PublicTools.completionStringCenter(completionString, UIBUTTONLABELLENGTH);
                btnLabel.text = completionString;
                if (!btnRobotState.isEnabled)
                {
                    btnRobotState.isEnabled = true;
                }
                labelType.gameObject.SetActiveRecursively(false);

                // Equipping during the tutorial ends it and points the player to the back button.
                if (isStartNewPlayerLead)
                {
                    overNewPlayerLeadRobotBuy();
                }
                break;
            #endregion
            case EquipmentState.Highest: //最高等级状态
                #region
                // Reaching the top grade also ends a running tutorial, and the button is disabled
                // since no action is left.
                if (isStartNewPlayerLead)
                {
                    overNewPlayerLeadRobotBuy();
                }
                Background.spriteName = "TongYongAnNiu_JinSe";
                completionString = "最高";
                completionString = PublicTools.completionStringCenter(completionString, UIBUTTONLABELLENGTH);
                btnLabel.text = completionString;
                if (btnRobotState.isEnabled)
                {
                    btnRobotState.isEnabled = false;
                }
                labelType.gameObject.SetActiveRecursively(false);
                break;
            #endregion
            default:
                Debug.LogWarning("什么意思");
                break;

        }
    }

    //让所有的UIButton失效
    public void disableUI()
    {
        // Cleared first so the list always holds exactly five flags, even on repeated calls.
        currentBtnEnables.Clear();

        currentBtnEnables.Add(btnNext.isEnabled);
        currentBtnEnables.Add(btnFront.isEnabled);
        currentBtnEnables.Add(btnSetting.isEnabled);
        currentBtnEnables.Add(btnBack.isEnabled);
        currentBtnEnables.Add(btnRobotState.isEnabled);

        btnNext.isEnabled = false;
        btnFront.isEnabled = false;
        btnSetting.isEnabled = false;
        btnBack.isEnabled = false;
        btnRobotState.isEnabled = false;

        // Also locks the player-info panel, and disabling this script stops Update so the back key
        // is ignored.
        uiPlayerInfo.disableUI();

        enabled = false;
    }

    //让所有UIbutton起作用
    public void enableUI()
    {
        // Each button gets back the flag saved at its index; calling this before any disableUI
        // throws on the empty list.
        btnNext.isEnabled = currentBtnEnables[0];
        btnFront.isEnabled = currentBtnEnables[1];
        btnSetting.isEnabled = currentBtnEnables[2];
        btnBack.isEnabled = currentBtnEnables[3];
        btnRobotState.isEnabled = currentBtnEnables[4];

        uiPlayerInfo.enableUI();
        // Re-reads player info since money or grade may have changed on the closed screen.
        uiPlayerInfo.init();
        enabled = true;
    }

    //方法大家直接访问。。。。
    public void newPlayerDestroy()
    {
        // Same teardown as OnClickBack without its check; instance is cleared at once because
        // Destroy takes effect only at the end of the frame.
        Destroy(robot.gameObject);
        Destroy(gameObject);
        instance = null;
        UIControlLevel.instance.createRobotHouse();
    }

    #region newPlayerLead
    //新手提示购买新机
    public void newPlayerLeadRobotBuy()
    {
        isStartNewPlayerLead = true;
        // Seeds the window with robots 1 and 2 so OnClickNext shows robot 2, puts robot 1 in front
        // and looks up robot 3.
        nextPlayerRobot = PlayerRobotData.getPlayerRobotData(2);
        currentPlayerRobot = PlayerRobotData.getPlayerRobotData(1);

        OnClickNext(null);
        // Everything is disabled except the state button, the only action the tutorial allows.
        disableUI();
        btnRobotState.isEnabled = true;

        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.BuyNewRobot);
        uiHintHand = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
        uiHintHand.transform.parent = transform;
        uiHintHand.transform.localScale = Vector3.one;
        // The hint hand sits at an offset of (80, -24) from the state button.
        uiHintHand.transform.localPosition = btnRobotState.transform.localPosition + new Vector3(80, -24, 0);
        uiHintHand.transform.localEulerAngles = Vector3.zero;
    }

    //结束新手引导
    public void overNewPlayerLeadRobotBuy()
    {
        // Cleared first so setRobotState does not end the tutorial twice.
        isStartNewPlayerLead = false;
        if (GameData.isOverNewPlayerLeadRobotBuy == 0)
        {
            GameData.setOverNewPlayerLeadRobotBuy();
        }

        disableUI();
        // Only the back button stays usable, and the hand is created or moved to an offset of (60,
        // -24) from it.
        btnBack.isEnabled = true;
        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.TryNewRobot);
        if (null == uiHintHand)
        {
            uiHintHand = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
            uiHintHand.transform.parent = transform;
            uiHintHand.transform.localScale = Vector3.one;
            uiHintHand.transform.localPosition = btnBack.transform.localPosition + new Vector3(60, -24, 0);
            uiHintHand.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            uiHintHand.transform.localScale = Vector3.one;
            uiHintHand.transform.localPosition = btnBack.transform.localPosition + new Vector3(60, -24, 0);
            uiHintHand.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void newPlayerLeadRobotUpgrade(bool isLeadBuy = false)
    {
        // Same window seeding as newPlayerLeadRobotBuy, but isStartNewPlayerLead is not set;
        // isLeadBuy decides whether the screen is locked to the state button.
        nextPlayerRobot = PlayerRobotData.getPlayerRobotData(2);
        currentPlayerRobot = PlayerRobotData.getPlayerRobotData(1);

        OnClickNext(null);
        
        if (isLeadBuy)
        {
            disableUI();
            btnRobotState.isEnabled = true;
        }
       
        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.UpgradeRobot);
        if (null == uiHintHand)
        {
            uiHintHand = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
            uiHintHand.transform.parent = transform;
            uiHintHand.transform.localScale = Vector3.one;
            uiHintHand.transform.localPosition = btnRobotState.transform.localPosition + new Vector3(80, -24, 0);
            uiHintHand.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            uiHintHand.transform.localScale = Vector3.one;
            uiHintHand.transform.localPosition = btnRobotState.transform.localPosition + new Vector3(80, -24, 0);
            uiHintHand.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void overNewPlayerLeadRobotUpgrade()
    {
        // A hand that already exists is left where it is; only a new one is placed by the back
        // button.
        GameData.setOverNewPlayerLeadRobotUpgrade();
        disableUI();
        btnBack.isEnabled = true;
        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.TryNewRobot);
        if (null == uiHintHand)
        {
            uiHintHand = SingletonDontDestroy<NewGameObject>.Instance.createUIHandHint();
            uiHintHand.transform.parent = transform;
            uiHintHand.transform.localScale = Vector3.one;
            uiHintHand.transform.localPosition = btnBack.transform.localPosition + new Vector3(60, -24, 0);
            uiHintHand.transform.localEulerAngles = Vector3.zero;
        }
    }
    #endregion

}
