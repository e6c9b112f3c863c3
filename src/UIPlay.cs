/*
 * Runs the in-play HUD on NGUI. Button presses go to the player robot singleton. Each frame the
 * sight and lock rings are moved and sized over the currently locked enemy. Shield and blood bars
 * are sized for the player, pooled regular AI, the defended NPC, the sniper and the boss.
 * Direction arrows for off-screen enemies are clamped to an 800x480 virtual screen and steered
 * around the control rectangles in rectIgnoreHorizontals. Awake must run first to bind handlers
 * and pool 30 AI widgets; init must run once afterwards, when RobotControl.instance and
 * GameController.instance exist. A coroutine steps GameData tutorial flags from walk to rotate to
 * fire.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static-singleton HUD: whichever instance ran Awake last is the one reachable through
/// UIPlay.instance, and bar and arrow methods read NPC references that other scripts assign into
/// its public fields.
/// </summary>
public class UIPlay : MonoBehaviour
{
    public UIButton btnPause;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; setSightBeadHitInfoPoint also reads sightBead back
    /// through this reference rather than through this.
    /// </summary>
    public static UIPlay instance; //Singleton  
    public UIJoyStick directionJoy;
    [HideInInspector]
    public Vector2 joyDirection;  //导航摇杆的方向  
    public GestureRecognition gesture;
    public UIButton btFly,
                    btFire,
                    btFastMove;  //拉升、开火、冲刺按钮  
    /// <summary>
    /// These stay null when the robot has no emitter for that slot (initBtnWeapon assigns null),
    /// which is why disableUI and enableUI test each one before touching it.
    /// </summary>
    UIButton btnWeaponLeft = null,
                btnWeaponRight = null,
                btnWeaponTop = null;

    UISprite missileReloadTime;  //导弹重载时间的转盘  
    [HideInInspector]
    public bool isJump = false;
    public Transform sightBead;  //准星  
    UISprite sightBeadSprite,
                sightBeadSubsidiary;

    public float clickTimeIterval = 0.5f;  //点击间隔时间  
    float downTime, upTime, deltaTime;
    [HideInInspector]
    public bool isHitAim = false; //准星是否击中目标敌人
    bool hasSetHitColor = false;  //准星颜色是否已经被重置为击中颜色  
    /// <summary>
    /// Accumulates Time.deltaTime only while isHitAim is true; setHasHitPassTimeZero restarts it,
    /// so a new hit during the hit colour extends how long that colour stays.
    /// </summary>
    float hasHitPassTime = 0;  //准星击中目标已经过去的时间  
    public float sightBeadBecomeNormalTime = 0.5f;  //准星从击中目标时的颜色变回原来颜色的时间  
    public Color sightBeadNromalColor;  //准星原本的颜色  
    public Color sightBeadHitColor;    //准星击中目标时的颜色  
    public UISprite lockSprite;  //锁定图标    
    public UISprite shield;  //护盾平面  
    public UISprite blood;   //血量平面  
    /// <summary>
    /// Scratch value shared by every bar method: each one overwrites it right before computing a
    /// width, so nothing should rely on its value between calls.
    /// </summary>
    float currentHealthRatio = 1;  //当前血量比例  
    public UILabel levelInfo;  //关卡等级信息显示  
    public float shieldMaxWidth;  //护盾平面的最大长度  
    public float bloodMaxWidth;  //血量平面的最大长度  

    /// <summary>
    /// Prefab cloned into the pool by createNewAIInfo; each clone must have a child "Blood" holding
    /// "shield", "blood" and "distance" children.
    /// </summary>
    public GameObject thisAiInfo;
    public GameObject thisaiDirection;
    public Transform aiInfoParent, aiDirectionParent;
    public float aiShieldMaxWidth;  //护盾平面的最大长度  
    public float aiBloodMaxWidth;  //血量平面的最大长度  

    int aiLength = 0;
    [HideInInspector]
    public List<AIControl> aiCtrl = new List<AIControl>();
    /// <summary>
    /// aiInfo, aiBloodParent, distance, aiShield and aiBlood are filled together, one entry per
    /// pooled clone, so aiCtrl may hold at most as many entries as have been pooled.
    /// </summary>
    List<GameObject> aiInfo = new List<GameObject>();
    List<Transform> aiBloodParent = new List<Transform>();  //血量父对象  
    List<UILabel> distance = new List<UILabel>();  //到玩家距离显示  
    List<UISprite> aiShield = new List<UISprite>();  //护盾平面  
    List<UISprite> aiBlood = new List<UISprite>();  //血量平面  

    [HideInInspector]
    public NPCDefense npcDefense;
    public GameObject defenseInfo;
    public Transform defenseBloodParent;  //血量父对象  
    UISprite defenseShield;  //护盾平面  
    UISprite defenseBlood;  //血量平面  
    /// <summary>
    /// Minimum width added to both defender bars so a nearly empty bar stays visible; for example a
    /// shield at half with max 180 gives 18 + (int)(0.5 * 162) = 99.
    /// </summary>
    public float baseBloodWidth = 18;  //基础血量宽度值  
    public float defenseShieldMaxWidth = 180;  //护盾平面的最大长度  
    public float defenseBloodMaxWidth = 180;  //血量平面的最大长度  

    [HideInInspector]
    public NPCSnipe snipeControl;
    public GameObject snipeInfo;
    public Transform snipeBloodParent;  //血量父对象  
    UISprite snipeShield;  //护盾平面  
    UISprite snipeBlood;  //血量平面  
    UILabel snipeDistance;  //狙击手的距离显示  
    public float snipeShieldMaxWidth = 60;  //护盾平面的最大长度  
    public float snipeBloodMaxWidth = 80;  //血量平面的最大长度  

    [HideInInspector]
    public BossControl bossControl;
    public GameObject bossInfo;
    public Transform bossBloodParent;  //血量父对象  
    UISprite bossShield;  //护盾平面  
    UISprite bossBlood;  //血量平面  
    public float bossBloodMaxWidth = 300;  //血量平面的最大长度  
    /// <summary>
    /// Pooled arrow transforms created alongside aiInfo in createNewAIInfo, one per clone, indexed
    /// like aiCtrl.
    /// </summary>
    List<Transform> aiDirection = new List<Transform>();  //显示方向  
    public Transform defenseDirection;  //防御者的方向指示  
    public Transform snipeDirection;  //狙击手的方向指示  
    public Transform bossDirection;  //boss的方向指示  
    /// <summary>
    /// Copied from RobotControl.instance.flyCDTime in init.
    /// </summary>
    float timeFlyReloadCD;  //跳跃重载CD
    float timeFastMoveReloadCD = 3;  //冲刺重载CD  

    public UISprite rocketLockSprite;

    public GameObject warningSprite;  //警告指示  

    public Transform weaponSpriteParent;  //武器图标父级  

    [HideInInspector]
    public GameObject leftEmitterSprite,
                        rightEmitterSprite,
                        topEmitterSprite;  //武器图标预制物  

    #region 新手引导相关设置  
    public GameObject hintWalk;  //新手引导手势  
    public GameObject hintFire;  //新手引导手势  
    public GameObject hintRotate;  //新手引导手势  
    #endregion  

    public GameObject progressParent;  //进度  
    public UISprite progressInfo;  //进度信息  
    public UISprite progress;  //进度  
    public UILabel progressLabel;  //进度文本显示  
    /// <summary>
    /// Total width the progress text is padded to; the two count modes pass two less because their
    /// text already ends in two spaces.
    /// </summary>
    static int MAXPROGRESSLABELLENGTH = 11;  //进度文本的最大长度  
    public int maxProgressLength;  //进度的最大长度  
    /// <summary>
    /// Frame divisor for throttling: Update refreshes enemy bars, arrows, the raycast and mode
    /// widgets only when Time.frameCount % qualityRatio is 0, so 3 means every third frame. init
    /// sets it to 1, 2 or 3; a quality value outside that switch keeps the previous value.
    /// </summary>
    int qualityRatio = 1;  //动态更新质量  

    [HideInInspector]
    public Vector3 sightBeadHitInfoPoint;  //准星的位置在远处击中的物体的坐标  

    private GameObject hintObject;  //提示信息  
    /// <summary>
    /// Filled in the inspector as fractions of the screen; init rescales the array in place to
    /// 800x480 pixels, so init must run only once or the rectangles would be scaled a second time.
    /// </summary>
    public Rect[] rectIgnoreHorizontals;  //横向忽略区域  
    public float distanceOffsetToDefense = 5;  //偏移值  
    public float typeOffsetToDefense = 20;  //偏移值  
    public float directionSpriteScreenOffsetDefense = 20;  //箭头在屏幕相对于屏幕的偏移值  
    /// <summary>
    /// Extra height added above the sniper's bar in setSnipeHealthUI.
    /// </summary>
    float bloodOffsetToDefense = 15;  //防御者血量偏移值  

    /// <summary>
    /// These four bounds come from init: maxLengthY is the sum of all rectangle heights and
    /// minLengthX the smallest rectangle x; arrows whose clamped position falls between them are
    /// routed around the rectangles.
    /// </summary>
    float minLengthY = 0;  //正常显示的Y值的起始值  
    float maxLengthY = 0;  //正常显示的Y值的最大值  
    float minLengthX = 0;  //正常显示的X值的起始值  
    float maxLengthX = 0;  //正常显示的X值的最大值  
    public float directionSpriteScreenOffset = 20;  //箭头在屏幕相对于屏幕的偏移值  
    public float directionSpriteScreenOffsetMoveNPC = 40;  //箭头在屏幕相对于屏幕的偏移值  
    public float distanceOffsetToAi = 5;  //偏移值  
    public float typeOffsetToAi = 20;  //偏移值  
    Vector2 aiPos = Vector2.zero;  //AI在屏幕上的位置  
    public float bloodOffsetToAi;  //怪物血量偏移值  

    float bloodOffsetToBoss = 15;  //boss血量偏移值  
    /// <summary>
    /// Persists across setWarning runs, so a new warning can start mid-interval.
    /// </summary>
    float hasPassTime = 0;  //警告信号已经过去的时间  
    float intervalTime = 0.5f;  //警告信号间隔时间  
    [HideInInspector]
    public int nIntveralframeCount = 5;

    /// <summary>
    /// Scratch values reused by every raycast to avoid new allocations per call.
    /// </summary>
    Vector3 screenPos;
    Ray ray;
    RaycastHit hitInfo;

    // 锁定提示
    public int maxLockWidth = 50;
    public int maxLockHeight = 50;
    /// <summary>
    /// Start size given to the lock frame and rocket ring when a lock is acquired, and the cap on
    /// the rocket ring's size.
    /// </summary>
    public int maxRadius = 200;
    /// <summary>
    /// Per-second growth of the lerp parameters lockSpriteT and rocketLockSpriteT; at 1.0 the
    /// shrink onto the target takes about one second.
    /// </summary>
    public float lockSperiteLerpSpeed = 1.0f;
    public Vector3 startPosRocketLockSprite = new Vector3(0, 50, 0);

    // 计算准星的位置坐标
    Vector2 aimPos = Vector2.zero;

    /// <summary>
    /// Scratch vectors shared by Update and every bar and arrow method; each method writes them
    /// before reading them.
    /// </summary>
    Vector2 tempPos;
    Vector2 tempSize;

    /// <summary>
    /// True while no AI is locked; the switch back to false in Update resets the lock frame to
    /// maxRadius so it shrinks onto the new target.
    /// </summary>
    private bool loseLockAI = false;   
    public int minLockWidth;
    public int minLockHeight;

    // 对锁定准星的缩放处理
    float lockSpriteT = 0;
    float rocketLockSpriteT = 0;

    /// <summary>
    /// True while no lock is held; Update uses it to reset the rocket ring on the first frame of a
    /// new lock.
    /// </summary>
    bool startRocketLock = false;

    /// <summary>
    /// One entry per weapon button created in initBtnWeapon; Update toggles missile use on each,
    /// and disableUI and enableUI toggle each component.
    /// </summary>
    List<WeaponSprite> weaponSpriteList = new List<WeaponSprite>();

    /// <summary>
    /// Binds the four fixed buttons and caches bar sprites by child name; it runs before init,
    /// which depends on the pooled widgets made at the end.
    /// </summary>
    void Awake()
    {
        instance = this;
        // onPress handlers get both press and release, which fire needs to start and stop
        // shooting; pause only needs a click.
        UIEventListener.Get(btFire.gameObject).onPress = fire;
        UIEventListener.Get(btnPause.gameObject).onClick = OnClickPause;
        UIEventListener.Get(btFastMove.gameObject).onPress = OnFastMove;
        UIEventListener.Get(btFly.gameObject).onPress = fly;
        sightBeadSprite = sightBead.GetComponent<UISprite>();
        // FindChild looks up direct children by exact name, so the sight, boss, defender and
        // sniper objects must keep these child names.
        sightBeadSubsidiary = sightBead.FindChild("sightBeadSubsidiary").GetComponent<UISprite>();
        sightBeadSprite.color = sightBeadNromalColor;
        sightBeadSubsidiary.color = sightBeadNromalColor;

        // Left active here; init hides it again, and setWarning blinks it later.
        NGUITools.SetActive(warningSprite.gameObject, true);
        lockSprite.spriteName = "ANULL";

        bossShield = bossBloodParent.FindChild("shield").GetComponent<UISprite>();
        bossBlood = bossBloodParent.FindChild("blood").GetComponent<UISprite>();
        defenseShield = defenseBloodParent.FindChild("shield").GetComponent<UISprite>();
        defenseBlood = defenseBloodParent.FindChild("blood").GetComponent<UISprite>();
        snipeDistance = snipeInfo.GetComponentInChildren<UILabel>();
        snipeShield = snipeBloodParent.FindChild("shield").GetComponent<UISprite>();
        snipeBlood = snipeBloodParent.FindChild("blood").GetComponent<UISprite>();

        // 创建AI信息  
        createNewAIInfo();
    }
    /// <summary>
    /// Clears the static reference so nothing reaches this HUD through UIPlay.instance after it is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>  
    /// 创建新的AI信息  
    /// </summary>  
    public void createNewAIInfo()
    {
        for (int i = 0; i < 30; i++)
        {
            GameObject thisObj = Instantiate(thisAiInfo) as GameObject;
            GameObject thisObjDirection = Instantiate(thisaiDirection) as GameObject;
            // Setting transform.parent keeps the world transform, so the local scale would absorb
            // the parent's scale; resetting it to one keeps the prefab's own size under the NGUI
            // root.
            thisObj.transform.parent = aiInfoParent;
            thisObjDirection.transform.parent = aiDirectionParent;
            thisObj.transform.localScale = new Vector3(1, 1, 1);
            thisObjDirection.transform.localScale = new Vector3(1, 1, 1);
            aiInfo.Add(thisObj);
            aiDirection.Add(thisObjDirection.transform);

            // Caches the bar parent and its three parts per clone, so per-frame updates avoid
            // FindChild.
            Transform tempTran = thisObj.transform.FindChild("Blood");
            aiBloodParent.Add(tempTran);
            aiShield.Add(tempTran.FindChild("shield").GetComponent<UISprite>());
            aiBlood.Add(tempTran.FindChild("blood").GetComponent<UISprite>());
            distance.Add(tempTran.FindChild("distance").GetComponent<UILabel>());
        }
    }
    /// <summary>
    /// Must run once after Awake, when the robot and game controller singletons are ready: it
    /// builds weapon buttons, rescales ignore rectangles, sets mode widgets and starts the tutorial
    /// coroutine.
    /// </summary>
    public void init()  //初始化  
    {
        levelInfo.text = "等级 " + GameData.gradeNum;
        NGUITools.SetActive(warningSprite, false);

        //武器框创建  
        initBtnWeapon(ref btnWeaponLeft, RobotControl.instance.leftWeaponEmitter, new Vector3(234.78f, -152.77f, 0)
            , Vector3.zero, "AnJian_DiBan_01");
        initBtnWeapon(ref btnWeaponRight, RobotControl.instance.rightWeaponEmitter, new Vector3(351f, -90f, 0)
            , Vector3.zero, "AnJian_DiBan_03");
        initBtnWeapon(ref btnWeaponTop, RobotControl.instance.topWeaponEmitter, new Vector3(271.89f, -89f, 0)
            , Vector3.zero, "AnJian_DiBan_02");

        // With no top emitter the last ignore rectangle is shifted right and narrowed before pixel
        // scaling; for example x 0.7 and width 0.3 become 0.8 and 0.2, that is 640 and 160 pixels.
        if (null == RobotControl.instance.topWeaponEmitter)
        {
            rectIgnoreHorizontals[rectIgnoreHorizontals.Length - 1].x += 0.1f;
            rectIgnoreHorizontals[rectIgnoreHorizontals.Length - 1].width -= 0.1f;
        }


        // minLengthX starts at the right edge and ends as the smallest rectangle x; maxLengthY is
        // only added to, never reset, which is another reason init runs once.
        minLengthX = 800f;
        for (int i = 0; i < rectIgnoreHorizontals.Length; i++)
        {
            rectIgnoreHorizontals[i].x = rectIgnoreHorizontals[i].x * 800f;
            rectIgnoreHorizontals[i].width = rectIgnoreHorizontals[i].width * 800f;
            rectIgnoreHorizontals[i].y = rectIgnoreHorizontals[i].y * 480f;
            rectIgnoreHorizontals[i].height = rectIgnoreHorizontals[i].height * 480f;
            maxLengthY = maxLengthY + rectIgnoreHorizontals[i].height;
            minLengthX = rectIgnoreHorizontals[i].x < minLengthX ? rectIgnoreHorizontals[i].x : minLengthX;
        }
        minLengthY = 0;
        maxLengthX = 800f;

        // Runs each NPC bar and arrow setter once so the widgets start in the right shown or
        // hidden state before the first throttled Update.
        initLevelMode();
        initProgressSlider();
        //发射按钮上的图标显示  
        UISprite fireWeaponSprite = btFire.transform.FindChild("weapon").GetComponent<UISprite>();
        if (null != RobotControl.instance.topWeaponEmitter)
        {
            fireWeaponSprite.spriteName = "AnJian_3DiBan";
        }
        else
        {
            fireWeaponSprite.spriteName = "AnJian_2DiBan";
        }


        timeFlyReloadCD = RobotControl.instance.flyCDTime;

        // Shares the controller's list object rather than copying it.
        aiCtrl = GameController.instance.aiCtrl;

        // Only one movement button is kept: jump robots lose fast move, others lose fly; enableUI
        // later sets isEnabled on both but does not reactivate the hidden object.
        if (RobotControl.instance.isJumpRobot)
        {
            btFastMove.gameObject.SetActive(false);
        }
        else
        {
            btFly.gameObject.SetActive(false);
        }

        //新手引导初始化  
        hintWalk.SetActive(false);
        hintFire.SetActive(false);
        hintRotate.SetActive(false);
        // The coroutine starts before the hints are shown; it waits on GameData flags, so it works
        // whichever step is current.
        StartCoroutine(startNewPlayerLead());
        // Shows the walk hint if walking is not done, otherwise the rotate hint if rotating is not
        // done; once both are done, no hint appears here.
        if (GameData.isOverNewPlayerLeadWalk == 0)
        {
            newPlayerLeadWalk();
        }
        else if (GameData.isOverNewPlayerLeadRotate == 0)
        {
            newPlayerLeadRotate();
        }

        //动态更新质量  
        switch (GlobalData.qualityLevel)
        {
            case default(Quality):
                qualityRatio = 3;
                break;
            case Quality.Low:
                qualityRatio = 2;
                break;
            case Quality.Medium:
                qualityRatio = 1;
                break;
            case Quality.High:
                qualityRatio = 1;
                break;
        }

    }
    /// <summary>
    /// Adjusts the progress widgets once at level start: sniper levels hide the info sprite and
    /// boss levels hide the whole progress group, while the other modes keep it.
    /// </summary>
    public void initProgressSlider()
    {
        switch (GameController.instance.currentLevelMode)
        {
            case LevelMode.WipeOut:
                break;
            case LevelMode.Defense:
                break;
            case LevelMode.Snipe:
                progressInfo.gameObject.SetActive(false);

                break;
            case LevelMode.Boss:
                if (progressParent.gameObject.activeInHierarchy)
                {
                    progressParent.gameObject.SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Creates one weapon button from a prefab chosen by emitter type and hands the emitter and
    /// background sprite to its WeaponSprite; a null emitter leaves the ref null and creates
    /// nothing. The steps after the switch need one of the three handled types.
    /// </summary>
    private void initBtnWeapon(ref UIButton btnWeapon, WeaponEmitter weaponEmitter, Vector3 localPosition, Vector3 localEulerAngles
        , string spriteName)
    {
        if (null == weaponEmitter)
        {
            btnWeapon = null;
            return;
        }

        GameObject tempWeaponObj = null;
        Transform tempTransWeapon = null;
        WeaponSprite tempWeaponSprite = null;
        switch (weaponEmitter.m_weaponEmitterType)
        {
            case WeaponEmitterType.GunEmitter:
                tempWeaponObj = SingletonDontDestroy<NewGameObject>.Instance.createUIBtnWeaponBullet();
                tempTransWeapon = tempWeaponObj.gameObject.transform;
                break;
            case WeaponEmitterType.LaserEmitter:
                tempWeaponObj = SingletonDontDestroy<NewGameObject>.Instance.createUIBtnWeaponLaser();
                tempTransWeapon = tempWeaponObj.gameObject.transform;
                break;
            case WeaponEmitterType.MissileEmitter:
                tempWeaponObj = SingletonDontDestroy<NewGameObject>.Instance.createUIBtnWeaponMissile();
                tempTransWeapon = tempWeaponObj.gameObject.transform;
                break;
            default:
                break;
        }
        // Parented under this HUD, then scale, position and rotation are set locally so the given
        // offsets are in HUD units.
        tempTransWeapon.parent = transform;
        tempTransWeapon.localScale = new Vector3(1, 1, 1);
        tempTransWeapon.localPosition = localPosition;
        tempTransWeapon.localEulerAngles = localEulerAngles;
        tempWeaponSprite = tempTransWeapon.GetComponent<WeaponSprite>();
        // The ref parameter writes the button straight into the caller's field, which disableUI
        // and enableUI read later.
        btnWeapon = tempTransWeapon.GetComponent<UIButton>();
        tempWeaponSprite.setWeaponEmitter(weaponEmitter);
        tempWeaponSprite.setBackground(spriteName);

        weaponSpriteList.Add(tempWeaponSprite);
    }

    /// <summary>
    /// Each setter hides its widgets when its NPC reference is null, so in a mode without that NPC
    /// the call just hides them.
    /// </summary>
    private void initLevelMode()
    {
        setDefenseHealthUI();
        setDefenseDirection();
        setSnipeDirection();
        setSnipeHealthUI();
        setBossDirection();
        setBossHealthUI();
    }

    /// <summary>
    /// Acts only on press: the robot switches to flying and the button stays disabled until
    /// enableFlyBt or enableUI turns it back on.
    /// </summary>
    private void fly(GameObject button, bool press)
    {
        if (press)
        {
            RobotControl.instance.setWalkToFly();
            btFly.isEnabled = false;  
        }
    }
    /// <summary>
    /// Handles both press and release of the fire button: press starts the robot's emitters and
    /// release stops them.
    /// </summary>
    private void fire(GameObject obj, bool press)
    {
        // Logs at error level on every press and release.
        Debug.LogError("===> UIPlay.fire:");
        try {
            // Calls a static Java method through Unity's Android bridge; the empty catch swallows
            // any failure, such as running off Android, so the rest of the handler still runs.
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            jc.CallStatic("showKds", "native", 10);
        }
        catch { }

        // Firing is ignored, on press and on release, until both the walk and the rotate tutorial
        // steps are complete.
        if (GameData.isOverNewPlayerLeadWalk == 0 || GameData.isOverNewPlayerLeadRotate == 0)
        {
            return;
        }

        if (press)
        {
            RobotControl.instance.isFireEmitter = true;
            RobotControl.instance.firEmitter();  
        }
        else
        {
            RobotControl.instance.isFireEmitter = false;
            RobotControl.instance.stopFireEmitter();

        }
    }
    /// <summary>
    /// Like fly: on press the robot switches to fast move and the button stays disabled until
    /// re-enabled from outside.
    /// </summary>
    void OnFastMove(GameObject button, bool press)
    {
        if (press)
        {
            RobotControl.instance.setWalkToFastMove();
            btFastMove.isEnabled = false;
        }
    }

    /// <summary>
    /// Pauses the game, asks the level UI to create the pause panel, then disables every control so
    /// no input reaches the robot while paused.
    /// </summary>
    void OnClickPause(GameObject button)
    {
        Debug.LogError("===> UIPlay.OnClickPause:");
        try
        {
            // Same guarded Android bridge call as in fire, with a different number; any exception
            // is swallowed.
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            jc.CallStatic("showKds", "native", 8);
        }
        catch { }

        GameController.instance.setPause();
        UIControlLevel.instance.createPlayPause();
        disableUI();
    }
    /// <summary>  
    /// 准星是否在锁定卡槽中  
    /// </summary>  
    /// <returns>准星是否在锁定卡槽中</returns>  
    public bool isSightBeadInLockSprite()
    {
        return sightBead.localPosition.x > lockSprite.transform.localPosition.x - lockSprite.width * 0.5f
        && sightBead.localPosition.x < lockSprite.transform.localPosition.x + lockSprite.width * 0.5f;
    }
    /// <summary>
    /// Restarts the hit-colour countdown; a hit that arrives while the colour is showing stays
    /// visible for another full sightBeadBecomeNormalTime.
    /// </summary>
    public void setHasHitPassTimeZero()
    {
        hasHitPassTime = 0.0f;
    }
    public void disableGunBt()
    {
        btFire.isEnabled = false;
    }
    public void enableGunBt()
    {
        btFire.isEnabled = true;
    }
    /// <summary>
    /// Besides greying the button, clears the robot's fly click flag and returns it to walking.
    /// </summary>
    public void disableFlyBt()
    {
        btFly.isEnabled = false;
        RobotControl.instance.isClickFly = false;
        RobotControl.instance.setFlyTowalk();
    }
    public void enableFlyBt()
    {
        btFly.isEnabled = true;
    }
    /// <summary>  
    /// 设置当前进度的进度条显示  
    /// </summary>  
    public void setProgressSlider()
    {
        string tempInfo = string.Empty;

        switch (GameController.instance.currentLevelMode)
        {
            case LevelMode.WipeOut:
                progress.width = ((int)((1 - GameController.instance.seaCount / (float)AILevelData.m_aiCount) * maxProgressLength));
                tempInfo = (AILevelData.m_aiCount - GameController.instance.seaCount) + "/" + AILevelData.m_aiCount + "  ";
                tempInfo = PublicTools.completionStringCenter(tempInfo, MAXPROGRESSLABELLENGTH - 2);
                progressLabel.text = tempInfo;
                break;
            case LevelMode.Defense:
                progress.width = ((int)((1 - GameController.instance.seaCount / (float)(AILevelData.m_aiCount - 1)) * maxProgressLength));
                tempInfo = (AILevelData.m_aiCount - GameController.instance.seaCount - 1) + "/" + (AILevelData.m_aiCount - 1) + "  ";
                tempInfo = PublicTools.completionStringCenter(tempInfo, MAXPROGRESSLABELLENGTH - 2);
                progressLabel.text = tempInfo;
                break;
            case LevelMode.Snipe:
                float currentWalkPathLength = GameController.instance.snipeControl.currentWalkPathLength;
                float snipePathLength = GameController.instance.snipeControl.snipePathLength;
                progress.width = (int)((1f - currentWalkPathLength / snipePathLength) * maxProgressLength);
                tempInfo = (int)(snipePathLength - currentWalkPathLength) + "/" + (int)snipePathLength + " m";
                tempInfo = PublicTools.completionStringCenter(tempInfo, MAXPROGRESSLABELLENGTH);
                progressLabel.text = tempInfo;
                break;
            case LevelMode.Boss:
                // The boss mode only hides the progress group and does nothing more once it is
                // hidden.
                if (NGUITools.GetActive(progressParent.gameObject))
                {
                    NGUITools.SetActive(progressParent.gameObject, false);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>  
    /// 设置玩家血量显示  
    /// </summary>  
    private void setPlayerHealthUI()
    {
        if (RobotControl.instance.currentShieldNum <= 0)
        {
            shield.width = 0;
        }
        else
        {
            currentHealthRatio = RobotControl.instance.currentShieldNum / RobotControl.instance.maxShieldNum;
            shield.width = ((int)(currentHealthRatio * shieldMaxWidth));
        }

        if (RobotControl.instance.currentBloodNum <= 0)
        {
            blood.width = 0;
        }
        else
        {
            currentHealthRatio = RobotControl.instance.currentBloodNum / RobotControl.instance.maxBloodNum;
            blood.width = ((int)(currentHealthRatio * bloodMaxWidth));
        }
    }

    /// <summary>
    /// Shows an edge arrow toward the defender only while it is alive, active and off screen. Its
    /// viewport position is scaled to 800x480 and clamped inside a margin; the left edge points the
    /// arrow at 270 degrees, the right edge at 90 degrees, and anywhere else at 0 degrees.
    /// Positions over the control rectangles are moved along the line to the screen centre.
    /// </summary>
    private void setDefenseDirection()
    {
        if (null != npcDefense && npcDefense.gameObject.activeInHierarchy && !npcDefense.hasDeath)
        {
            if (npcDefense.isVisible)
            {
                if (defenseDirection.gameObject.activeInHierarchy)
                {
                    defenseDirection.gameObject.SetActive(false);
                }
                // A visible defender needs no arrow; its bar is handled by setDefenseHealthUI.
                return;
            }

            if (!defenseDirection.gameObject.activeInHierarchy)
            {
                defenseDirection.gameObject.SetActive(true);
            }
            // getThisAiScreenPos is scaled by 800 and 480 here, so it is expected in 0 to 1 units;
            // clamping keeps the arrow at least the margin away from every edge.
            tempPos = npcDefense.getThisAiScreenPos();
            tempPos.x *= 800;
            tempPos.y *= 480;

            tempPos.x = Mathf.Clamp(tempPos.x, directionSpriteScreenOffsetDefense, 800 - directionSpriteScreenOffsetDefense);
            tempPos.y = Mathf.Clamp(tempPos.y, directionSpriteScreenOffsetDefense, 480 - directionSpriteScreenOffsetDefense);

            // After clamping, equality with the margin means the target lay at or beyond the left
            // edge; isFloatEqual is used because clamped floats are compared.
            if (PublicTools.isFloatEqual(tempPos.x, directionSpriteScreenOffsetDefense))
            {
                defenseDirection.localEulerAngles = Vector3.forward * 270;
            }
            else if (PublicTools.isFloatEqual(tempPos.x, 800 - directionSpriteScreenOffsetDefense))
            {
                defenseDirection.localEulerAngles = Vector3.forward * 90;
                // On the right edge, a y inside the band covered by the control rectangles means
                // the arrow would sit on the buttons, so it is tilted to 45 degrees and moved.
                if (tempPos.y > minLengthY && tempPos.y < maxLengthY)
                {
                    defenseDirection.localEulerAngles = Vector3.forward * 45;
                    float point_x = tempPos.x;
                    float point_y = tempPos.y;

                    // Line y = k*x + b through the arrow point and the screen centre (400, 240).
                    // For point (780, 100), k is about -0.368 and b about 387.4; a rectangle from
                    // x 600 to 800 with top at 150 is crossed at x about 645, so the arrow lands
                    // at (645, 164.4) with margin 20.
                    float k_direction = (point_y - 240) / (point_x - 400);
                    float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                    float diretionPoint_x = 0;
                    float diretionPoint_y = 0;
                    float leftBound = 0;
                    float rightBound = 0;
                    // Rectangles are tried from last to first, and the first one whose top edge or
                    // left edge the line crosses wins; if none is crossed, the clamped position is
                    // kept.
                    for (int i = rectIgnoreHorizontals.Length - 1; i >= 0; i--)
                    {
                        diretionPoint_y = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                        leftBound = rectIgnoreHorizontals[i].x;
                        rightBound = rectIgnoreHorizontals[i].x + rectIgnoreHorizontals[i].width;
                        if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                        {
                            tempPos.x = diretionPoint_x;
                            // Pushed 0.72 of the margin above the top edge so the arrow clears the
                            // rectangle.
                            tempPos.y = diretionPoint_y + directionSpriteScreenOffsetDefense * 0.72f;
                            break;
                        }
                        // If the top edge missed, the line is tested against the rectangle's left
                        // edge, and the arrow is placed 0.72 of the margin to its left.
                        diretionPoint_x = rectIgnoreHorizontals[i].x;
                        diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                        leftBound = rectIgnoreHorizontals[i].y;
                        rightBound = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                        {
                            tempPos.x = diretionPoint_x - directionSpriteScreenOffsetDefense * 0.72f;
                            tempPos.y = diretionPoint_y;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Top and bottom edge positions use 0 degrees, and are rerouted only when x lies
                // between minLengthX and the right edge.
                defenseDirection.localEulerAngles = Vector3.forward * 0;
                if (tempPos.x > minLengthX && tempPos.x < maxLengthX)
                {
                    defenseDirection.localEulerAngles = Vector3.forward * 45;

                    float point_x = tempPos.x;
                    float point_y = tempPos.y;

                    float k_direction = (point_y - 240) / (point_x - 400);
                    float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                    float diretionPoint_x = 0;
                    float diretionPoint_y = 0;
                    float leftBound = 0;
                    float rightBound = 0;
                    for (int i = rectIgnoreHorizontals.Length - 1; i >= 0; i--)
                    {
                        diretionPoint_y = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                        leftBound = rectIgnoreHorizontals[i].x;
                        rightBound = rectIgnoreHorizontals[i].x + rectIgnoreHorizontals[i].width;
                        if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                        {
                            tempPos.x = diretionPoint_x;
                            tempPos.y = diretionPoint_y + directionSpriteScreenOffsetDefense * 0.72f;
                            break;
                        }
                        diretionPoint_x = rectIgnoreHorizontals[i].x;
                        diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                        leftBound = rectIgnoreHorizontals[i].y;
                        rightBound = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                        {
                            tempPos.x = diretionPoint_x - directionSpriteScreenOffsetDefense * 0.72f;
                            tempPos.y = diretionPoint_y;
                            break;
                        }
                    }
                }
            }
            // Only x and y change; z stays as set in the scene.
            defenseDirection.localPosition = new Vector3(tempPos.x, tempPos.y, defenseDirection.localPosition.z);
        }
        else
        {
            if (defenseDirection.gameObject.activeInHierarchy)
            {
                defenseDirection.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>  
    /// 防御者血量条  
    /// </summary>  
    private void setDefenseHealthUI()
    {
        if (null != npcDefense && npcDefense.gameObject.activeInHierarchy && !npcDefense.hasDeath)
        {
            if (!defenseInfo.gameObject.activeInHierarchy)
            {
                defenseInfo.gameObject.SetActive(true);
            }
            if (npcDefense.currentShieldNum <= 0.000001f)
            {
                if (defenseShield.gameObject.activeInHierarchy)
                {
                    defenseShield.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!defenseShield.gameObject.activeInHierarchy)
                {
                    defenseShield.gameObject.SetActive(true);
                }
                currentHealthRatio = npcDefense.currentShieldNum / npcDefense.maxShieldNum;
                defenseShield.width = ((int)baseBloodWidth) + ((int)(currentHealthRatio * (defenseShieldMaxWidth - baseBloodWidth)));
            }

            if (npcDefense.currentBloodNum <= 0)
            {
                if (defenseBlood.gameObject.activeInHierarchy)
                {
                    defenseBlood.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!defenseBlood.gameObject.activeInHierarchy)
                {
                    defenseBlood.gameObject.SetActive(true);
                }
                currentHealthRatio = npcDefense.currentBloodNum / npcDefense.maxBloodNum;
                defenseBlood.width = ((int)baseBloodWidth) + ((int)(currentHealthRatio * (defenseBloodMaxWidth - baseBloodWidth)));
            }
        }
        else
        {
            if (defenseInfo.gameObject.activeInHierarchy)
            {
                defenseInfo.gameObject.SetActive(false);
            }
            return;
        }
    }
    /// <summary>  
    /// 狙击手方向提示  
    /// </summary>  
    private void setSnipeDirection()
    {
        if (null != snipeControl && snipeControl.gameObject.activeInHierarchy && !snipeControl.hasDeath)
        {
            if (snipeControl.isVisible)
            {
                if (snipeDirection.gameObject.activeInHierarchy)
                {
                    snipeDirection.gameObject.SetActive(false);
                }
                return;
            }
            if (!snipeDirection.gameObject.activeInHierarchy)
            {
                snipeDirection.gameObject.SetActive(true);
            }
            tempPos = snipeControl.getThisAiScreenPos();
            tempPos.x *= 800;
            tempPos.y *= 480;

            tempPos.x = Mathf.Clamp(tempPos.x, directionSpriteScreenOffsetDefense, 800 - directionSpriteScreenOffsetDefense);
            tempPos.y = Mathf.Clamp(tempPos.y, directionSpriteScreenOffsetDefense, 480 - directionSpriteScreenOffsetDefense);

            if (PublicTools.isFloatEqual(tempPos.x, directionSpriteScreenOffsetDefense))
            {
                snipeDirection.localEulerAngles = Vector3.forward * 270;
            }
            else if (PublicTools.isFloatEqual(tempPos.x, 800 - directionSpriteScreenOffsetDefense))
            {
                snipeDirection.localEulerAngles = Vector3.forward * 90;
                if (tempPos.y > minLengthY && tempPos.y < maxLengthY)
                {
                    snipeDirection.localEulerAngles = Vector3.forward * 45;
                    float point_x = tempPos.x;
                    float point_y = tempPos.y;

                    float k_direction = (point_y - 240) / (point_x - 400);
                    float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                    float diretionPoint_x = 0;
                    float diretionPoint_y = 0;
                    float leftBound = 0;
                    float rightBound = 0;
                    for (int i = rectIgnoreHorizontals.Length - 1; i >= 0; i--)
                    {
                        diretionPoint_y = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                        leftBound = rectIgnoreHorizontals[i].x;
                        rightBound = rectIgnoreHorizontals[i].x + rectIgnoreHorizontals[i].width;
                        if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                        {
                            tempPos.x = diretionPoint_x;
                            tempPos.y = diretionPoint_y + directionSpriteScreenOffsetDefense * 0.72f;
                            break;
                        }
                        diretionPoint_x = rectIgnoreHorizontals[i].x;
                        diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                        leftBound = rectIgnoreHorizontals[i].y;
                        rightBound = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                        {
                            tempPos.x = diretionPoint_x - directionSpriteScreenOffsetDefense * 0.72f;
                            tempPos.y = diretionPoint_y;
                            break;
                        }
                    }
                }
            }
            else
            {
                snipeDirection.localEulerAngles = Vector3.forward * 0;
                if (tempPos.x > minLengthX && tempPos.x < maxLengthX)
                {
                    snipeDirection.localEulerAngles = Vector3.forward * 45;

                    float point_x = tempPos.x;
                    float point_y = tempPos.y;

                    float k_direction = (point_y - 240) / (point_x - 400);
                    float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                    float diretionPoint_x = 0;
                    float diretionPoint_y = 0;
                    float leftBound = 0;
                    float rightBound = 0;
                    // Starts one below the last index, so for top and bottom positions the last
                    // ignore rectangle is not tested.
                    for (int i = rectIgnoreHorizontals.Length - 2; i >= 0; i--)
                    {
                        diretionPoint_y = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                        leftBound = rectIgnoreHorizontals[i].x;
                        rightBound = rectIgnoreHorizontals[i].x + rectIgnoreHorizontals[i].width;
                        if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                        {
                            tempPos.x = diretionPoint_x;
                            tempPos.y = diretionPoint_y + directionSpriteScreenOffsetDefense * 0.72f;
                            break;
                        }
                        diretionPoint_x = rectIgnoreHorizontals[i].x;
                        diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                        leftBound = rectIgnoreHorizontals[i].y;
                        rightBound = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                        {
                            tempPos.x = diretionPoint_x - directionSpriteScreenOffsetDefense * 0.72f;
                            tempPos.y = diretionPoint_y;
                            break;
                        }
                    }
                }
            }
            snipeDirection.localPosition = new Vector3(tempPos.x, tempPos.y, snipeDirection.localPosition.z);
        }
        else
        {
            if (snipeDirection.gameObject.activeInHierarchy)
            {
                snipeDirection.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Places the sniper's bar over its head only while it is visible, alive and active. The
    /// viewport position is centred: viewport (0.75, 0.5) becomes (200, 0), then y rises by half
    /// its screen height plus bloodOffsetToDefense. Distance is shown rounded to whole units with a
    /// fixed suffix.
    /// </summary>
    private void setSnipeHealthUI()
    {
        if (null != snipeControl && snipeControl.gameObject.activeInHierarchy && !snipeControl.hasDeath && snipeControl.isVisible)
        {
            if (!snipeInfo.gameObject.activeInHierarchy)
            {
                snipeInfo.gameObject.SetActive(true);
            }
            tempPos = snipeControl.getThisAiScreenViewPos();
            aiPos = new Vector2((tempPos.x - 0.5f) * 800, (tempPos.y - 0.5f) * 480);
            tempSize = snipeControl.getThisAiWidthAndHeight();

            snipeBloodParent.localPosition = new Vector3(aiPos.x
                , aiPos.y + tempSize.y * 0.5f + bloodOffsetToDefense, snipeBloodParent.localPosition.z);
            snipeDistance.text = snipeControl.distanceToPlayer.ToString("0") + "米";
            //护盾  
            if (snipeControl.currentShieldNum <= 0)
            {
                if (snipeShield.gameObject.activeInHierarchy)
                {
                    snipeShield.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!snipeShield.gameObject.activeInHierarchy)
                {
                    snipeShield.gameObject.SetActive(true);
                }
                currentHealthRatio = snipeControl.currentShieldNum / snipeControl.maxShieldNum;
                // Sniper bars have no base width, unlike the defender's: a ratio of 0.25 with
                // snipeShieldMaxWidth 60 gives (int)15 = 15.
                snipeShield.width = ((int)(currentHealthRatio * snipeShieldMaxWidth));
            }
            if (snipeControl.currentBloodNum <= 0)
            {
                if (snipeBlood.gameObject.activeInHierarchy)
                {
                    snipeBlood.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!snipeBlood.gameObject.activeInHierarchy)
                {
                    snipeBlood.gameObject.SetActive(true);
                }
                currentHealthRatio = snipeControl.currentBloodNum / snipeControl.maxBloodNum;
                snipeBlood.width = ((int)(currentHealthRatio * snipeBloodMaxWidth));
            }
        }
        else
        {
            if (snipeInfo.gameObject.activeInHierarchy)
            {
                snipeInfo.gameObject.SetActive(false);
            }
            return;
        }
    }


    /// <summary>
    /// Walks aiCtrl in step with the pooled arrows, skipping the sniper and hiding arrows for
    /// visible, dead or inactive AIs. Edge logic matches setDefenseDirection but uses
    /// directionSpriteScreenOffset. The right-edge branch first forces x to 800, and the other
    /// branch forces y to 0 and skips the last rectangle before the line is computed.
    /// </summary>
    private void setAiDirection()
    {
        int i = 0;
        for (i = 0; i < aiCtrl.Count; i++)
        {
            if (aiCtrl[i].gameObject.activeInHierarchy && !aiCtrl[i].hasDeath && aiCtrl[i] != snipeControl)
            {
                if (aiCtrl[i].isVisible)
                {
                    if (aiDirection[i].gameObject.activeInHierarchy)
                    {
                        aiDirection[i].gameObject.SetActive(false);
                    }
                    continue;
                }
                if (!aiCtrl[i].hasDeath && !aiDirection[i].gameObject.activeInHierarchy)
                {
                    aiDirection[i].gameObject.SetActive(true);
                }
                // Reads the same AI through GameController.instance.aiCtrl, which after init is
                // the same list as aiCtrl.
                tempPos = GameController.instance.aiCtrl[i].getThisAiScreenPos();
                tempPos.x *= 800;
                tempPos.y *= 480;

                tempPos.x = Mathf.Clamp(tempPos.x, directionSpriteScreenOffset, 800 - directionSpriteScreenOffset);
                tempPos.y = Mathf.Clamp(tempPos.y, directionSpriteScreenOffset, 480 - directionSpriteScreenOffset);

                if (PublicTools.isFloatEqual(tempPos.x, directionSpriteScreenOffset))
                {
                    aiDirection[i].localEulerAngles = Vector3.forward * 270;
                }
                else if (PublicTools.isFloatEqual(tempPos.x, 800 - directionSpriteScreenOffset))
                {
                    aiDirection[i].localEulerAngles = Vector3.forward * 90;
                    if (tempPos.y > minLengthY && tempPos.y < maxLengthY)
                    {
                        aiDirection[i].localEulerAngles = Vector3.forward * 45;
                        // Forcing x to 800 makes the line start on the true right edge rather than
                        // at the clamped margin.
                        tempPos.x = 800;
                        float point_x = tempPos.x;
                        float point_y = tempPos.y;

                        float k_direction = (point_y - 240) / (point_x - 400);
                        float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                        float diretionPoint_x = 0;
                        float diretionPoint_y = 0;
                        float leftBound = 0;
                        float rightBound = 0;
                        for (int j = rectIgnoreHorizontals.Length - 1; j >= 0; j--)
                        {
                            diretionPoint_y = rectIgnoreHorizontals[j].y + rectIgnoreHorizontals[j].height;
                            diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                            leftBound = rectIgnoreHorizontals[j].x;
                            rightBound = rectIgnoreHorizontals[j].x + rectIgnoreHorizontals[j].width;
                            if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                            {
                                tempPos.x = diretionPoint_x;
                                tempPos.y = diretionPoint_y + directionSpriteScreenOffset * 0.72f;
                                break;
                            }
                            diretionPoint_x = rectIgnoreHorizontals[j].x;
                            diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                            leftBound = rectIgnoreHorizontals[j].y;
                            rightBound = rectIgnoreHorizontals[j].y + rectIgnoreHorizontals[j].height;
                            if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                            {
                                tempPos.x = diretionPoint_x - directionSpriteScreenOffset * 0.72f;
                                tempPos.y = diretionPoint_y;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    aiDirection[i].localEulerAngles = Vector3.forward * 0;
                    if (tempPos.x > minLengthX && tempPos.x < maxLengthX)
                    {
                        aiDirection[i].localEulerAngles = Vector3.forward * 45;
                        // Forcing y to 0 makes the line start from the bottom edge whatever the
                        // clamped y was.
                        tempPos.y = 0;

                        float point_x = tempPos.x;
                        float point_y = tempPos.y;

                        float k_direction = (point_y - 240) / (point_x - 400);
                        float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                        float diretionPoint_x = 0;
                        float diretionPoint_y = 0;
                        float leftBound = 0;
                        float rightBound = 0;
                        for (int j = rectIgnoreHorizontals.Length - 2; j >= 0; j--)
                        {
                            diretionPoint_y = rectIgnoreHorizontals[j].y + rectIgnoreHorizontals[j].height;
                            diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                            leftBound = rectIgnoreHorizontals[j].x;
                            rightBound = rectIgnoreHorizontals[j].x + rectIgnoreHorizontals[j].width;
                            if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                            {
                                tempPos.x = diretionPoint_x;
                                tempPos.y = diretionPoint_y + directionSpriteScreenOffset * 0.72f;
                                break;
                            }
                            diretionPoint_x = rectIgnoreHorizontals[j].x;
                            diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                            leftBound = rectIgnoreHorizontals[j].y;
                            rightBound = rectIgnoreHorizontals[j].y + rectIgnoreHorizontals[j].height;
                            if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                            {
                                tempPos.x = diretionPoint_x - directionSpriteScreenOffset * 0.72f;
                                tempPos.y = diretionPoint_y;
                                break;
                            }
                        }
                    }
                }
                aiDirection[i].localPosition = new Vector3(tempPos.x, tempPos.y, aiDirection[i].localPosition.z);
            }
            else
            {
                if (aiDirection[i].gameObject.activeInHierarchy)
                {
                    aiDirection[i].gameObject.SetActive(false);
                }
            }
        }

        // i continues from aiCtrl.Count, so pooled arrows with no AI are hidden; with 12 AIs,
        // arrows 12 to 29 go dark.
        for (; i < aiDirection.Count; i++)
        {
            if (aiDirection[i].gameObject.activeInHierarchy)
            {
                aiDirection[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>  
    /// 设置一般怪的血量显示  
    /// </summary>  
    private void setAIHealthUI()
    {
        int i = 0;
        for (i = 0; i < aiCtrl.Count; i++)
        {
            if (aiCtrl[i].gameObject.activeInHierarchy && !aiCtrl[i].hasDeath && aiCtrl[i].isVisible && aiCtrl[i] != snipeControl)
            {
                if (!aiInfo[i].activeInHierarchy)
                {
                    aiInfo[i].SetActive(true);
                }

                //血量  
                tempPos = aiCtrl[i].getThisAiScreenViewPos();
                aiPos = new Vector2((tempPos.x - 0.5f) * 800, (tempPos.y - 0.5f) * 480);
                tempSize = aiCtrl[i].getThisAiWidthAndHeight();
                aiBloodParent[i].localPosition = new Vector3(aiPos.x, aiPos.y + tempSize.y * 0.5f, aiBloodParent[i].localPosition.z);
                // Distance to the player is formatted with "0", rounding to a whole number before
                // the suffix.
                distance[i].text = aiCtrl[i].distanceToPlayer.ToString("0") + "米";
                //护盾  
                if (GameController.instance.aiCtrl[i].currentShieldNum <= 0.5f)
                {
                    if (aiShield[i].gameObject.activeInHierarchy)
                    {
                        aiShield[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!aiShield[i].gameObject.activeInHierarchy)
                    {
                        aiShield[i].gameObject.SetActive(true);
                    }
                    currentHealthRatio = GameController.instance.aiCtrl[i].currentShieldNum / GameController.instance.aiCtrl[i].maxShieldNum;
                    // No base width here: a blood ratio of 0.5 with aiBloodMaxWidth 40 gives width
                    // 20.
                    aiShield[i].width = ((int)(currentHealthRatio * aiShieldMaxWidth));
                }
                if (GameController.instance.aiCtrl[i].currentBloodNum <= 0.5f)
                {
                    if (aiBlood[i].gameObject.activeInHierarchy)
                    {
                        aiBlood[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!aiBlood[i].gameObject.activeInHierarchy)
                    {
                        aiBlood[i].gameObject.SetActive(true);
                    }
                    currentHealthRatio = GameController.instance.aiCtrl[i].currentBloodNum / GameController.instance.aiCtrl[i].maxBloodNum;
                    aiBlood[i].width = ((int)(currentHealthRatio * aiBloodMaxWidth));
                }
            }
            else
            {
                if (aiInfo[i].gameObject.activeInHierarchy)
                {
                    aiInfo[i].gameObject.SetActive(false);
                }
            }

        }

        for (; i < aiInfo.Count; i++)
        {
            if (aiInfo[i].gameObject.activeInHierarchy)
            {
                aiInfo[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>  
    /// Boss方向提示  
    /// </summary>  
    private void setBossDirection()
    {
        if (null != bossControl && bossControl.gameObject.activeInHierarchy && !bossControl.hasDeath)
        {
            if (bossControl.isVisible)
            {
                if (bossDirection.gameObject.activeInHierarchy)
                {
                    bossDirection.gameObject.SetActive(false);
                }
                return;
            }
            if (!bossDirection.gameObject.activeInHierarchy)
            {
                bossDirection.gameObject.SetActive(true);
            }
            tempPos = GameController.instance.bossControl.getThisAiScreenPos();
            tempPos.x *= 800;
            tempPos.y *= 480;

            tempPos.x = Mathf.Clamp(tempPos.x, directionSpriteScreenOffsetDefense, 800 - directionSpriteScreenOffsetDefense);
            tempPos.y = Mathf.Clamp(tempPos.y, directionSpriteScreenOffsetDefense, 480 - directionSpriteScreenOffsetDefense);

            if (PublicTools.isFloatEqual(tempPos.x, directionSpriteScreenOffsetDefense))
            {
                bossDirection.localEulerAngles = Vector3.forward * 270;
            }
            else if (PublicTools.isFloatEqual(tempPos.x, 800 - directionSpriteScreenOffsetDefense))
            {
                bossDirection.localEulerAngles = Vector3.forward * 90;
                if (tempPos.y > minLengthY && tempPos.y < maxLengthY)
                {
                    bossDirection.localEulerAngles = Vector3.forward * 45;
                    float point_x = tempPos.x;
                    float point_y = tempPos.y;

                    float k_direction = (point_y - 240) / (point_x - 400);
                    float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                    float diretionPoint_x = 0;
                    float diretionPoint_y = 0;
                    float leftBound = 0;
                    float rightBound = 0;
                    for (int i = rectIgnoreHorizontals.Length - 1; i >= 0; i--)
                    {
                        diretionPoint_y = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                        leftBound = rectIgnoreHorizontals[i].x;
                        rightBound = rectIgnoreHorizontals[i].x + rectIgnoreHorizontals[i].width;
                        if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                        {
                            tempPos.x = diretionPoint_x;
                            tempPos.y = diretionPoint_y + directionSpriteScreenOffsetDefense * 0.72f;
                            break;
                        }
                        diretionPoint_x = rectIgnoreHorizontals[i].x;
                        diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                        leftBound = rectIgnoreHorizontals[i].y;
                        rightBound = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                        {
                            tempPos.x = diretionPoint_x - directionSpriteScreenOffsetDefense * 0.72f;
                            tempPos.y = diretionPoint_y;
                            break;
                        }
                    }
                }
            }
            else
            {
                bossDirection.localEulerAngles = Vector3.forward * 0;
                if (tempPos.x > minLengthX && tempPos.x < maxLengthX)
                {
                    bossDirection.localEulerAngles = Vector3.forward * 45;

                    float point_x = tempPos.x;
                    float point_y = tempPos.y;

                    float k_direction = (point_y - 240) / (point_x - 400);
                    float b_direction = (240 * point_x - point_y * 400) / (point_x - 400);

                    float diretionPoint_x = 0;
                    float diretionPoint_y = 0;
                    float leftBound = 0;
                    float rightBound = 0;
                    for (int i = rectIgnoreHorizontals.Length - 2; i >= 0; i--)
                    {
                        diretionPoint_y = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        diretionPoint_x = (diretionPoint_y - b_direction) / k_direction;
                        leftBound = rectIgnoreHorizontals[i].x;
                        rightBound = rectIgnoreHorizontals[i].x + rectIgnoreHorizontals[i].width;
                        if (diretionPoint_x > leftBound && diretionPoint_x < rightBound)
                        {
                            tempPos.x = diretionPoint_x;
                            tempPos.y = diretionPoint_y + directionSpriteScreenOffsetDefense * 0.72f;
                            break;
                        }
                        diretionPoint_x = rectIgnoreHorizontals[i].x;
                        diretionPoint_y = k_direction * diretionPoint_x + b_direction;
                        leftBound = rectIgnoreHorizontals[i].y;
                        rightBound = rectIgnoreHorizontals[i].y + rectIgnoreHorizontals[i].height;
                        if (diretionPoint_y > leftBound && diretionPoint_y < rightBound)
                        {
                            tempPos.x = diretionPoint_x - directionSpriteScreenOffsetDefense * 0.72f;
                            tempPos.y = diretionPoint_y;
                            break;
                        }
                    }
                }
            }
            bossDirection.localPosition = new Vector3(tempPos.x, tempPos.y, bossDirection.localPosition.z);
        }
        else
        {
            if (bossDirection.gameObject.activeInHierarchy)
            {
                bossDirection.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>  
    /// Boss血量条  
    /// </summary>  
    private void setBossHealthUI()
    {
        if (null != bossControl && bossControl.gameObject.activeInHierarchy)
        {
            if (!bossInfo.gameObject.activeInHierarchy)
            {
                bossInfo.gameObject.SetActive(true);
            }
            if (GameController.instance.bossControl.currentShieldNum <= 0.000001f)
            {
                if (bossShield.gameObject.activeInHierarchy)
                {
                    bossShield.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!bossShield.gameObject.activeInHierarchy)
                {
                    bossShield.gameObject.SetActive(true);
                }
                currentHealthRatio = GameController.instance.bossControl.currentShieldNum / GameController.instance.bossControl.maxShieldNum;
                bossShield.width = ((int)(currentHealthRatio * bossBloodMaxWidth));
            }

            if (GameController.instance.bossControl.currentBloodNum <= 0.000001f)
            {
                if (bossBlood.gameObject.activeInHierarchy)
                {
                    bossBlood.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!bossBlood.gameObject.activeInHierarchy)
                {
                    bossBlood.gameObject.SetActive(true);
                }
                currentHealthRatio = GameController.instance.bossControl.currentBloodNum / GameController.instance.bossControl.maxBloodNum;
                bossBlood.width = ((int)(currentHealthRatio * bossBloodMaxWidth));
            }
        }
        else
        {
            if (bossInfo.gameObject.activeInHierarchy)
            {
                bossInfo.gameObject.SetActive(false);
            }

        }
    }
    /// <summary>  
    /// 警告协程  
    /// </summary>  
    /// <returns></returns>  
    public IEnumerator setWarning()
    {
        float time = 0;
        while (time < 2)
        {
            time += Time.deltaTime;
            hasPassTime += Time.deltaTime;
            if (hasPassTime > intervalTime)
            {
                hasPassTime = 0;
                if (warningSprite.activeInHierarchy)
                {
                    warningSprite.SetActive(false);
                }
                else
                {
                    warningSprite.SetActive(true);
                }
            }
            // WaitForSeconds(0) resumes on a following frame, so the loop steps once per frame.
            yield return new WaitForSeconds(0f);
        }
        if (warningSprite.activeInHierarchy)
        {
            warningSprite.SetActive(false);
        }
    }
    /// <summary>  
    /// 准星的位置在远处击中的物体的坐标  
    /// </summary>  
    private void setSightBeadHitInfoPoint()
    {
        if (Time.frameCount % nIntveralframeCount == 0)
        {
            if (UIPlay.instance.sightBead.gameObject.activeInHierarchy)
            {
                //准星的位置转换为屏幕上的位置坐标  
                Vector2 sightPos = new Vector2(Screen.width * 0.5f + UIPlay.instance.sightBead.position.x * Screen.width * 0.5f
                , Screen.height * 0.5f + UIPlay.instance.sightBead.position.y * Screen.height * 0.5f);
                screenPos = sightPos;
                //通过射线来获得击中的地面坐标  
                ray = Camera.main.ScreenPointToRay(screenPos);
                if (Physics.Raycast(ray, out hitInfo))
                {
                    sightBeadHitInfoPoint = hitInfo.point;
                    if (LayerMask.NameToLayer("PlayerRobot") == hitInfo.transform.gameObject.layer)
                    {
                        sightBeadHitInfoPoint = RobotControl.instance.head.position + RobotControl.instance.head.forward * 200;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per frame: read the joystick, follow the locked enemy with the sight and lock rings, fade
    /// the hit colour, toggle the rocket ring and missile use, refresh the player bars, then, on
    /// throttled frames only, refresh enemy widgets by level mode.
    /// </summary>
    void Update()
    {
        joyDirection = new Vector2(directionJoy.joyStickPosX, directionJoy.joyStickPosY);

        // With no lock, the sight and lock frame are hidden; the first frame of losing the lock
        // also sets the flags that reset the rings on the next lock.
        if (SingletonDontDestroy<LockAimDetect>.Instance.currentLockedAI == null)
        {
            if (sightBead.gameObject.activeInHierarchy)
            {
                sightBead.gameObject.SetActive(false);
                lockSprite.gameObject.SetActive(false);
            }
            if (loseLockAI == false)
			{
                loseLockAI = true;
                startRocketLock = true;
            }
        }
        else
        {
            // First frame of a new lock: the lock frame restarts at maxRadius with t at 0, so it
            // visibly shrinks onto the target.
            if (loseLockAI == true)
            {
                loseLockAI = false;
                lockSpriteT = 0;
                lockSprite.width = maxRadius;
                lockSprite.height = maxRadius;
            }
            // startRocketLock is still true on the first locked frame because the block near the
            // end of Update sets it after this point, so the rocket ring resets the same way.
            if (startRocketLock)
            {
                startRocketLock = false;
                rocketLockSpriteT = 0;
                rocketLockSprite.width = maxRadius;
                rocketLockSprite.height = maxRadius;
            }
            if (!sightBead.gameObject.activeInHierarchy)
            {
                sightBead.gameObject.SetActive(true);
                lockSprite.gameObject.SetActive(true);
            }
            tempPos = SingletonDontDestroy<LockAimDetect>.Instance.getLockedAiScreenPos();
            aimPos = new Vector2((tempPos.x - 0.5f) * 800, (tempPos.y - 0.5f) * 480);
            // Only the sight's y follows the target; its x keeps its own value, which
            // isSightBeadInLockSprite compares with the lock frame.
            sightBead.localPosition = new Vector3(sightBead.localPosition.x, aimPos.y, sightBead.localPosition.z);
            lockSprite.transform.localPosition = new Vector3(aimPos.x, aimPos.y, lockSprite.transform.localPosition.z);
			rocketLockSprite.transform.localPosition = new Vector3(aimPos.x, aimPos.y, rocketLockSprite.transform.localPosition.z);
            tempSize = SingletonDontDestroy<LockAimDetect>.Instance.getLockedAiWidthAndHeight();
            int width  = (int)(tempSize.x);
            int height = (int)(tempSize.y);
            // The lock frame targets the enemy's on-screen size, capped at maxLockWidth by
            // maxLockHeight.
            width  = (width  > maxLockWidth) ?  maxLockWidth  : width;
            height = (height > maxLockHeight) ?  maxLockHeight  : height;
			
			// The rocket ring is square, sized by the larger dimension and capped at maxRadius; an
			// enemy 120 by 80 gives 120.
			int radiusRocketSprite = (int)(tempSize.x > tempSize.y ? tempSize.x : tempSize.y);
            radiusRocketSprite = radiusRocketSprite > maxRadius ? maxRadius : radiusRocketSprite;
			if (lockSpriteT < 1)
            {
                // Lerp starts from the current width, not a fixed start, so early steps are small;
                // at speed 1 and 60 fps, 200 toward 40 with t 0.0167 gives (int)197.3 = 197. Once
                // t reaches 1 the size snaps to the target.
                lockSpriteT += Time.deltaTime * lockSperiteLerpSpeed;
                lockSprite.width  = (int)Mathf.Lerp(lockSprite.width, width, lockSpriteT);
                lockSprite.height = (int)Mathf.Lerp(lockSprite.height, height, lockSpriteT);
            }
            else
            {
                lockSprite.width  = width;
                lockSprite.height = height;
            }

            if (rocketLockSpriteT < 1)
            {
                rocketLockSpriteT += Time.deltaTime * lockSperiteLerpSpeed;
                rocketLockSprite.width = (int)Mathf.Lerp(rocketLockSprite.width, radiusRocketSprite, rocketLockSpriteT);
                rocketLockSprite.height = (int)Mathf.Lerp(rocketLockSprite.height, radiusRocketSprite, rocketLockSpriteT);
            }
            else
            {
                rocketLockSprite.width = radiusRocketSprite;
                rocketLockSprite.height = radiusRocketSprite;
            }
        }

        //准星击中目标变色处理  
        if (isHitAim)
        {
            // The hit colour is applied once per hit, then the countdown returns both sight
            // sprites to the normal colour and clears isHitAim.
            if (!hasSetHitColor)
            {
                sightBeadSprite.color = sightBeadHitColor;
                sightBeadSubsidiary.color = sightBeadHitColor;
                hasSetHitColor = true;
            }
            hasHitPassTime += Time.deltaTime;
            if (hasHitPassTime > sightBeadBecomeNormalTime)
            {
                isHitAim = false;
                sightBeadSprite.color = sightBeadNromalColor;
                sightBeadSubsidiary.color = sightBeadNromalColor;
                hasSetHitColor = false;
            }
        }
        // Rocket ring visibility and missile use on every weapon button follow the lock state each
        // frame.
        if (SingletonDontDestroy<LockAimDetect>.Instance.currentLockedAI == null)
        {
			rocketLockSprite.gameObject.SetActive(false);
			startRocketLock = true;
			for(int i = 0; i < weaponSpriteList.Count; i++)
			{
				weaponSpriteList[i].isEnabelMissileEmitter(false);
			}
        }
        else
        {
			rocketLockSprite.gameObject.SetActive(true);
			startRocketLock = false;
			for(int i = 0; i < weaponSpriteList.Count; i++)
			{
				weaponSpriteList[i].isEnabelMissileEmitter(true);
			}
        }

        //玩家血量条  
        setPlayerHealthUI();
        //动态根据质量设置  
        if (Time.frameCount % qualityRatio == 0)
        {
            //AI血量条  
            setAIHealthUI();
            //AI方向指示  
            setAiDirection();
            // The sight raycast runs only when the quality enum's integer value is at least 100,
            // and then only on every nIntveralframeCount frame.
            if ((int)GlobalData.qualityLevel >= 100)
            {
                //准星的位置在远处击中的物体的坐标  
                setSightBeadHitInfoPoint();
            }
            // Each mode refreshes only its own NPC widgets; WipeOut has none beyond the progress
            // bar, and Boss has no progress update.
            switch (GameController.instance.currentLevelMode)
            {
                case LevelMode.WipeOut:
                    setProgressSlider();
                    break;
                case LevelMode.Defense:
                    //防御者血量条  
                    setDefenseHealthUI();
                    //防御者方向指示  
                    setDefenseDirection();
                    setProgressSlider();
                    break;
                case LevelMode.Snipe:
                    //狙击手方向指示  
                    setSnipeDirection();
                    //狙击手血量条  
                    setSnipeHealthUI();
                    setProgressSlider();
                    break;
                case LevelMode.Boss:
                    //boss方向指示  
                    setBossDirection();
                    setBossHealthUI();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Blocks all player input: gesture moves, joystick, every button and every weapon sprite;
    /// weapon buttons are skipped when they were never created.
    /// </summary>
    public void disableUI()
    {
        gesture.isMove = false;
        directionJoy.enabled = false;
        btnPause.isEnabled = false;
        btFire.isEnabled = false;
        btFly.isEnabled = false;
        btFastMove.isEnabled = false;
        for (int i = 0; i < weaponSpriteList.Count; i++)
        {
            weaponSpriteList[i].enabled = false;
        }
        if (btnWeaponLeft)
        {
            btnWeaponLeft.isEnabled = false;
        }
        if (btnWeaponRight)
        {
            btnWeaponRight.isEnabled = false;
        }
        if (btnWeaponTop)
        {
            btnWeaponTop.isEnabled = false;
        }
    }

    /// <summary>
    /// Reverses disableUI; it sets isEnabled on fly and fast move even if init deactivated one of
    /// them, which leaves that object hidden.
    /// </summary>
    public void enableUI()
    {
        gesture.isMove = true;
        directionJoy.enabled = true;
        btnPause.isEnabled = true;
        btFire.isEnabled = true;
        btFly.isEnabled = true;
        btFastMove.isEnabled = true;
        for (int i = 0; i < weaponSpriteList.Count; i++)
        {
            weaponSpriteList[i].enabled = true;
        }
        if (btnWeaponLeft)
        {
            btnWeaponLeft.isEnabled = true;
        }
        if (btnWeaponRight)
        {
            btnWeaponRight.isEnabled = true;
        }
        if (btnWeaponTop)
        {
            btnWeaponTop.isEnabled = true;
        }
    }

    /// <summary>
    /// Shows the walk hint unless GameData already marks walking as done.
    /// </summary>
    public void newPlayerLeadWalk()
    {
        if (GameData.isOverNewPlayerLeadWalk == 1)
        {
            return;
        }

        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.RobotWalk);
        hintWalk.SetActive(true);
    }
    /// <summary>
    /// Guarded by the walk flag, so repeated calls from startNewPlayerLead's Invoke do nothing
    /// after the first. It marks walking done, removes the hint, moves on to the rotate step and
    /// asks the controller to spawn AI.
    /// </summary>
    public void overNewPlayerLeadWalk()
    {
        if (GameData.isOverNewPlayerLeadWalk == 1)
        {
            return;
        }

        UIHintPanel.setDestroy();
        GameData.setOverNewPlayerLeadWalk();
        Destroy(hintWalk.gameObject);

        newPlayerLeadRotate();
        GameController.instance.createNewAI();
    }
    /// <summary>
    /// Shows the fire hint once; the active check prevents a second hint panel call while the hint
    /// is already up.
    /// </summary>
    public void newPlayerLeadFire()
    {
        if (GameData.isOverNewPlayerLeadFire == 1)
        {
            return;
        }
        if (!hintFire.activeInHierarchy)
        {
            hintFire.SetActive(true);
            UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.FireControl);
        }
    }
    /// <summary>
    /// Marks the fire step done and hides its hint; later calls return at the flag check.
    /// </summary>
    public void overNewPlayerLeadFire()
    {
        if (GameData.isOverNewPlayerLeadFire == 1)
        {
            return;
        }
        UIHintPanel.setDestroy();
        hintFire.SetActive(false);
        GameData.setOverNewPlayerLeadFire();
    }
    /// <summary>
    /// Shows the rotate hint unless rotating is already done.
    /// </summary>
    public void newPlayerLeadRotate()
    {
        if (GameData.isOverNewPlayerLeadRotate == 1)
        {
            return;
        }

        UIHintPanel.Instance.setHintInfo(UIHintPanel.PlayHintType.RobotRotate);
        hintRotate.SetActive(true);
    }
    /// <summary>
    /// Marks rotating done and removes its hint; fire presses are accepted once this and the walk
    /// step are complete.
    /// </summary>
    public void overNewPlayerLeadRotate()
    {
        if (GameData.isOverNewPlayerLeadRotate == 1)
        {
            return;
        }
        GameData.setOverNewPlayerLeadRotate();
        hintRotate.SetActive(false);
        UIHintPanel.setDestroy();
    }
    /// <summary>
    /// Three tutorial phases, each checked once per fixed-update step. Walking completes two
    /// seconds after joystick input. Rotating completes after more than four seconds of accumulated
    /// frame time. The fire hint appears three seconds after the missile step is flagged, and the
    /// coroutine ends two seconds after the scripted fire target dies; without that death the last
    /// loop runs forever.
    /// </summary>
    IEnumerator startNewPlayerLead()
    {
        while (GameData.isOverNewPlayerLeadWalk == 0)
        {
            if (joyDirection != Vector2.zero)
            {
                // Schedules the walk completion on every step with input, so several Invokes may
                // queue; only the first passes the flag check in overNewPlayerLeadWalk.
                Invoke("overNewPlayerLeadWalk", 2f);
            }
            yield return new WaitForFixedUpdate();
        }

        float time = 0;
        while (GameData.isOverNewPlayerLeadRotate == 0)
        {
            time += Time.deltaTime;
            if (GameData.isOverNewPlayerLeadRotate == 0)
            {
                if (time > 4f)
                {
                    overNewPlayerLeadRotate();
                    break;
                }
            }
            else
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }

        bool isOver = false;
        while (true)
        {
            // isOver makes sure the fire hint is scheduled only once, even though the missile flag
            // stays set.
            if (GameData.isOverNewPlayerLeadMissile == 1 && !isOver)
            {
                isOver = true;
                Invoke("newPlayerLeadFire", 3f);
            }
            if (null != GameController.instance.aiFireLead && GameController.instance.aiFireLead.hasDeath)
            {
                Invoke("overNewPlayerLeadFire", 2f);
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForFixedUpdate();
    }
}
