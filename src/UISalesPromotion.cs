/*
 * Runs a limited-time offer panel that steps through three gift packages, each with its own sale
 * window. Init is static and must run before the panel wakes: it reads persisted purchase flags
 * and start times from PlayerPrefs, writes a back-to-back schedule on first run, and picks
 * currentGiftPackageIndex, which Awake then renders through initAwake. Update refreshes a
 * countdown every 20 frames and, when the window lapses, reruns Init to move on or close.
 * Purchases go out through an Android Java call and return through ZjzBuySuccess, and
 * setOverGiftPackagePurchase marks a package done and pulls the next window forward.
 */
using UnityEngine;
using System;

public class UISalesPromotion : MonoBehaviour
{
    /// <summary>
    /// Index into giftPackages of the package on show, or -1 once Init finds none open; initAwake,
    /// setTime and OnClickPurchase do nothing outside 0 to giftPackageCount - 1.
    /// </summary>
    public static int currentGiftPackageIndex = 0;
    public static long startSaleServiceTime;
    /// <summary>
    /// Sale sprite per package index; package 2 takes the robot layout in initAwake, so its entry
    /// here is never read.
    /// </summary>
    string[] salePictureSpriteName = new string[] { "diamond_03", "diamond_06", "NULL" };
    string[] giftPictureSpriteName = new string[] { "gold3", "DD", "diamond_06" };
    public UIButton btnPurchase;
    public UIButton btnExit;
    public UILabel nowPrice;
    public GameObject ADFree;
    public GameObject saleParent;
    public UISprite salePicture;
    public UILabel saleGoodsNum;
    public GameObject saleGoodsType;
    public UISprite giftPicture;
    public UILabel giftGoodsNum;
    public GameObject giftGoodsType;
    public GameObject saleRobotParent;
    public UILabel saleRobotGoodsNum;
    public GameObject saleRobotGoodsType;
    public UILabel timeShow;
    /// <summary>
    /// Seconds per hour, used both to build timeLimit values and to split the countdown.
    /// </summary>
    private static int SECONDSOFHOUR = 3600;
    /// <summary>
    /// Owning the weapon with playerMissileId closes package 1 in Init, and owning the robot with
    /// playerRobotId closes package 2.
    /// </summary>
    public static int playerMissileId = 20;
    public static int playerRobotId = 6;
    /// <summary>
    /// Set by Init: start is true only when the level data at index 4 is unlocked, and end is true
    /// when no open, unbought window contains now.
    /// </summary>
    public static bool isStartSalePromotion = false;
    public static bool isEndSalePromotion = false;
    /// <summary>
    /// Fixed catalogue; timeLimit is the window length in seconds, e.g. 48 * 3600 = 172800 for the
    /// first two packages and 259200 for the third.
    /// </summary>
    public static GiftPackage[] giftPackages = new GiftPackage[] {
        new GiftPackage() {
			offInfo = 70f, nowPrice = 4.99f, saleGoodsType = SellGoodsType.Diamond, saleGoodsNum = 400, 
            giftGoodsType = SellGoodsType.Gold, giftGoodsNum = 5000, isADFree = true, timeLimit = 48 * SECONDSOFHOUR },
        new GiftPackage() {
			offInfo = 70f, nowPrice = 19.99f, saleGoodsType = SellGoodsType.Diamond, saleGoodsNum = 700, 
            giftGoodsType = SellGoodsType.Missile, giftGoodsNum = 1000, isADFree = true, timeLimit = 48 * SECONDSOFHOUR },
        new GiftPackage() {
			offInfo = 70f, nowPrice = 49.99f, saleGoodsType = SellGoodsType.Robot, saleGoodsNum = 2000,
            giftGoodsType = SellGoodsType.Diamond, giftGoodsNum = 2200, isADFree = true, timeLimit = 72 * SECONDSOFHOUR} 
    };
    /// <summary>
    /// Start of each package's window, in the seconds returned by
    /// DateTimeControl.getNowTimeSeconds; persisted under GIFTPACKAGESTARTTIME plus the 0-based
    /// index.
    /// </summary>
    public static long[] giftPackageStartTime = new long[4];
    /// <summary>
    /// 1 marks a package as bought or otherwise closed, 0 as open; persisted under
    /// ISOVERGIFTPACKAGEPURCHASE plus the 1-based index.
    /// </summary>
    public static int[] isOverGiftPackagePurchase = new int[4];
    public static int giftPackageCount = 3;
    private static UISalesPromotion instance;
    private string hour;
    private string minute;
    private string seconds;
    public static UISalesPromotion Instance
    {
        get
        {
            // ReferenceEquals skips Unity's overloaded null test, so this returns the stored
            // reference as it is; OnDestroy and OnClickExit are what clear it.
            if (ReferenceEquals(instance, null))
                return null;
            else
                return instance;
        }
    }
    public static void Init()
    {
        // Loads each package's closed flag; a key missing from PlayerPrefs leaves the in-memory
        // value unchanged.
        for (int i = 0; i < giftPackageCount; i++)
        {
            string tempISOVERGIFTPACKAGEPURCHASE = string.Empty;
            tempISOVERGIFTPACKAGEPURCHASE = "ISOVERGIFTPACKAGEPURCHASE" + (i + 1).ToString();
            if (PlayerPrefs.HasKey(tempISOVERGIFTPACKAGEPURCHASE))
            {
                isOverGiftPackagePurchase[i] = PlayerPrefs.GetInt(tempISOVERGIFTPACKAGEPURCHASE);
            }
            // The flag is saved once ownership is seen, so the package stays closed on later runs
            // without checking the weapon again.
            if (i == 1 && isOverGiftPackagePurchase[i] == 0)
            {
                if (PlayerWeaponData.getPlayerWeaponData(playerMissileId).weaponBuyState == (int)WeaponBuyState.IsBuy)
                {
                    isOverGiftPackagePurchase[i] = 1;
                    PlayerPrefs.SetInt(tempISOVERGIFTPACKAGEPURCHASE, 1);
                }
            }
            if (i == 2 && isOverGiftPackagePurchase[i] == 0)
            {
                if (PlayerRobotData.getPlayerRobotData(playerRobotId).buyState == WeaponBuyState.IsBuy)
                {
                    isOverGiftPackagePurchase[i] = 1;
                    PlayerPrefs.SetInt(tempISOVERGIFTPACKAGEPURCHASE, 1);
                }
            }
        }

        // Until this level is unlocked, Init returns early and leaves start times,
        // currentGiftPackageIndex and isEndSalePromotion as they were.
        if(PlayerLevelData.getPlayerLevelData(4).isUnlock == 1)
        {
            isStartSalePromotion = true;
        }
        else
        {
            isStartSalePromotion = false;
        }

        if(isStartSalePromotion == false)
        {
            return;
        }

        // The bare GIFTPACKAGESTARTTIME key marks that a schedule was already written; the start
        // times are then reloaded and parsed from strings, since PlayerPrefs stores no long
        // values.
        if (PlayerPrefs.HasKey("GIFTPACKAGESTARTTIME"))
        {
            for (int i = 0; i < giftPackageCount; i++)
            {
                string tempKey = string.Empty;
                string tempValue = string.Empty;
                tempKey = "GIFTPACKAGESTARTTIME" + i;
                if (PlayerPrefs.HasKey(tempKey))
                {
                    tempValue = PlayerPrefs.GetString(tempKey);
                    giftPackageStartTime[i] = Int64.Parse(tempValue);
                }
            }
        }
        else
        {
            // First run chains the windows back to back from now: with T as now, package 0 starts
            // at T, package 1 at T + 172800, and package 2 at T + 345600, ending at T + 604800.
            PlayerPrefs.SetInt("GIFTPACKAGESTARTTIME", 1);
            string tempKey = string.Empty;
            string tempValue = string.Empty;

            giftPackageStartTime[0] = DateTimeControl.getNowTimeSeconds();
            tempKey = "GIFTPACKAGESTARTTIME" + 0;
            tempValue = giftPackageStartTime[0].ToString();
            PlayerPrefs.SetString(tempKey, tempValue);

            giftPackageStartTime[1] = giftPackageStartTime[0] + giftPackages[0].timeLimit;
            tempKey = "GIFTPACKAGESTARTTIME" + 1;
            tempValue = giftPackageStartTime[1].ToString();
            PlayerPrefs.SetString(tempKey, tempValue);

            giftPackageStartTime[2] = giftPackageStartTime[1] + giftPackages[1].timeLimit;
            tempKey = "GIFTPACKAGESTARTTIME" + 2;
            tempValue = giftPackageStartTime[2].ToString();
            PlayerPrefs.SetString(tempKey, tempValue);
        }

        long nowServiceTime = DateTimeControl.getNowTimeSeconds();
        currentGiftPackageIndex = -1;
        // Picks the first open package whose window contains now; both ends are inclusive, so at
        // exactly T + 172800 an unbought package 0 still wins over package 1.
        for (int i = 0; i < giftPackageCount; i++)
        {
            if (isOverGiftPackagePurchase[i] == 0 && nowServiceTime >= giftPackageStartTime[i] &&
                nowServiceTime <= (giftPackageStartTime[i] + giftPackages[i].timeLimit))
            {
                currentGiftPackageIndex = i;
                break;
            }
        }
        // No match means every window has passed, has not begun, or was bought.
        if (currentGiftPackageIndex == -1)
        {
            isEndSalePromotion = true;
        }
        else
        {
            isEndSalePromotion = false;
        }
    }

    void Awake()
    {
        // Handlers are added with +=, so each button fires both its own action and the shared
        // click sound.
        UIEventListener.Get(btnPurchase.gameObject).onClick += OnClickPurchase;
        UIEventListener.Get(btnExit.gameObject).onClick += OnClickExit;
		
		UIEventListener.Get(btnPurchase.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		UIEventListener.Get(btnExit.gameObject).onClick += SingletonDontDestroy<PlaySoundControl>.Instance.OnButtonPlaySound;
		
        // An analytics event is logged each time the panel opens, and instance is set before
        // initAwake draws the contents.
        FlurryRecordControl.FlurryRecord(FlurryTitleID.LTO, 0, 0);
        instance = this;
        initAwake();
    }

    private void initAwake()
    {
        // An out-of-range index leaves the panel as built. For package 0 the price label reads
        // "70% off Only 4.99$".
        if (currentGiftPackageIndex >= 0 && currentGiftPackageIndex < giftPackageCount)
        {
            nowPrice.text = (int)giftPackages[currentGiftPackageIndex].offInfo + "% off Only "
                + giftPackages[currentGiftPackageIndex].nowPrice + "$";
            ADFree.gameObject.SetActiveRecursively(giftPackages[currentGiftPackageIndex].isADFree);
            // Package 2 sells a robot, so it shows the robot layout in place of the sale sprite.
            if (currentGiftPackageIndex == 2)//saleRobotParent
            {
                saleParent.gameObject.SetActiveRecursively(false);
                saleRobotParent.gameObject.SetActiveRecursively(true);

                saleRobotGoodsNum.text = string.Empty + giftPackages[currentGiftPackageIndex].saleGoodsNum;
                // The goods-type marker is hidden for gold and diamond and shown for robot or
                // missile goods.
                if (giftPackages[currentGiftPackageIndex].saleGoodsType == SellGoodsType.Gold
                    || giftPackages[currentGiftPackageIndex].saleGoodsType == SellGoodsType.Diamond)
                {
                    saleRobotGoodsType.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    saleRobotGoodsType.gameObject.SetActiveRecursively(true);
                }
            }
            else
            {
                saleParent.gameObject.SetActiveRecursively(true);
                saleRobotParent.gameObject.SetActiveRecursively(false);

                salePicture.spriteName = salePictureSpriteName[currentGiftPackageIndex];
                salePicture.MakePixelPerfect();
                saleGoodsNum.text = string.Empty + giftPackages[currentGiftPackageIndex].saleGoodsNum;
                if (giftPackages[currentGiftPackageIndex].saleGoodsType == SellGoodsType.Gold
                    || giftPackages[currentGiftPackageIndex].saleGoodsType == SellGoodsType.Diamond)
                {
                    saleGoodsType.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    saleGoodsType.gameObject.SetActiveRecursively(true);
                }
            }

            // The gift side is shared by all packages and follows the same marker rule.
            giftPicture.spriteName = giftPictureSpriteName[currentGiftPackageIndex];
            giftPicture.MakePixelPerfect();
            giftGoodsNum.text = string.Empty + giftPackages[currentGiftPackageIndex].giftGoodsNum;
            if (giftPackages[currentGiftPackageIndex].giftGoodsType == SellGoodsType.Gold
                || giftPackages[currentGiftPackageIndex].giftGoodsType == SellGoodsType.Diamond)
            {
                giftGoodsType.gameObject.SetActiveRecursively(false);
            }
            else
            {
                giftGoodsType.gameObject.SetActiveRecursively(true);
            }
        }
    }

    void OnDestroy()
    {
        if (null != instance)
        {
            instance = null;
        }
    }

    void Update()
    {
        setTime();
    }

    private void setTime()
    {
        // Throttled to every 20th frame, which is enough for a display in whole seconds.
        if (Time.frameCount % 20 == 0)
        {
            if (currentGiftPackageIndex >= 0 && currentGiftPackageIndex < giftPackageCount)
            {
                long nowSeverTime = DateTimeControl.getNowTimeSeconds();
                long disSeconds = nowSeverTime - giftPackageStartTime[currentGiftPackageIndex];
                // Same open-window test as Init, so a purchase or the window running out sends
                // control to the else branch.
                if (isOverGiftPackagePurchase[currentGiftPackageIndex] == 0 &&
                    nowSeverTime >= giftPackageStartTime[currentGiftPackageIndex] && 
                    (nowSeverTime <= giftPackageStartTime[currentGiftPackageIndex] + giftPackages[currentGiftPackageIndex].timeLimit))
                {
                    // Remaining seconds are split into zero-padded hh:mm:ss; for 3725 remaining,
                    // hours = 1, minutes = (3725 - 3600) / 60 = 2, seconds = 3725 - 3600 - 120 =
                    // 5, giving 01:02:05. Hours stay at most 72 because the remainder never
                    // exceeds timeLimit here.
                    float nowRemainderTime = giftPackages[currentGiftPackageIndex].timeLimit - disSeconds;

                    int hours = (int)nowRemainderTime / SECONDSOFHOUR;
                    hour = hours > 9 ? string.Empty + hours : "0" + hours;

                    int minutes = ((int)nowRemainderTime - hours * SECONDSOFHOUR) / 60;
                    minute = minutes > 9 ? string.Empty + minutes : "0" + minutes;

                    int second = (int)nowRemainderTime - hours * SECONDSOFHOUR - minutes * 60;
                    seconds = second > 9 ? string.Empty + second : "0" + second;

                    this.timeShow.text = hour + ":" + minute + ":" + seconds;
                }
                else
                {
                     
                    // Recomputes the current package; if another window is open the panel redraws
                    // for it, otherwise it closes as if Exit had been pressed.
                    Init();
                    if (!isEndSalePromotion && isStartSalePromotion)
                    {
                        initAwake();                      
                    }
                    else
                    {
                        OnClickExit(null);
                    }
                }
            }
        }
    }

    private bool istext = false;
    private void OnClickPurchase(GameObject button)
    {
        Debug.Log("====> UISalesPromotion.OnClickPurchase==" + base.name);
        FlurryRecordControl.FlurryRecord(FlurryTitleID.LTO, (int)1, 0);
        if (currentGiftPackageIndex >= 0 && currentGiftPackageIndex < giftPackageCount)
        {
            try
            {
                istext = false;
                if (istext)
                {
                    AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖x", (int)2, "特价甩卖x");
                }
                else
                {
                    // The shown package's SKU is read from Platform.coinSkus starting at offset 6,
                    // so package 0 uses entry 6. Each known SKU triggers a static pay call on an
                    // Android Java class with a name and an amount, an SKU outside sale_1 to
                    // sale_6 does nothing, and exceptions from the call are caught so the click
                    // handler returns normally.
                    switch (Platform.coinSkus[6 + currentGiftPackageIndex])
                    {
                        case "sale_1":
                            {
                                AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖1", (int)800, "特价甩卖1");
                            }
                            break;
                        case "sale_2":
                            {
                                AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖2", (int)1600, "特价甩卖2");
                            }
                            break;
                        case "sale_3":
                            {
                                AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖3", (int)2400, "特价甩卖3");
                            }
                            break;
                        case "sale_4":
                            {
                                AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖4", (int)3200, "特价甩卖4");
                            }
                            break;
                        case "sale_5":
                            {
                                AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖5", (int)4000, "特价甩卖5");
                            }
                            break;
                        case "sale_6":
                            {
                                AndroidJavaClass jclass = new AndroidJavaClass("com.selrobex.KdTool"); jclass.CallStatic("pay", "特价甩卖6", (int)4800, "特价甩卖6");
                            }
                            break;
                    }
                }

            }
            catch { }
        }
    }

    private void OnClickExit(GameObject button)
    {
        // Clearing instance first makes Instance return null at once, although Unity only removes
        // the object at the end of the frame; the main and shop screens are then re-enabled if
        // they exist.
        instance = null;
        Destroy(gameObject);
        if (UIMain.instance)
        {
            UIMain.instance.enableUI();
        }
        if (UIShop.instance)
        {
            UIShop.instance.enableUI();
        }
    }

    /// <summary>
    /// One package's terms: offInfo is the percent shown in the price label, nowPrice the displayed
    /// price, and the sale and gift pairs give a goods type and a count.
    /// </summary>
    public class GiftPackage
    {
        public float offInfo;
        public float nowPrice;
        public SellGoodsType saleGoodsType;
        public int saleGoodsNum;
        public SellGoodsType giftGoodsType;
        public int giftGoodsNum;
        public bool isADFree;
        public long timeLimit;
    }

    public enum SellGoodsType
    {
        Diamond = 1,
        Gold = 2,
        Robot = 3,
        Missile = 4
    }

    /// <summary>
    /// Takes a 1-based package number, and anything outside 1 to 3 is ignored. It persists the
    /// closed flag and restarts the later windows from now: number 1 (slot 0) moves slot 1's start
    /// to now and slot 2's to now + 172800, number 2 moves slot 2's start to now, and number 3 only
    /// sets its flag.
    /// </summary>
    public static void setOverGiftPackagePurchase(int index)
    {
        if (index < 1 || index > 3)
        {
            return;
        }
        UISalesPromotion.isOverGiftPackagePurchase[index - 1] = 1;
        PlayerPrefs.SetInt("ISOVERGIFTPACKAGEPURCHASE" + index, UISalesPromotion.isOverGiftPackagePurchase[index - 1]);
        string tempValue = string.Empty;
        if (index == 1)
        {
            UISalesPromotion.giftPackageStartTime[1] = DateTimeControl.getNowTimeSeconds();
            string tempKey = "GIFTPACKAGESTARTTIME" + 1;
            tempValue = UISalesPromotion.giftPackageStartTime[1].ToString();
            PlayerPrefs.SetString(tempKey, tempValue);

            UISalesPromotion.giftPackageStartTime[2] = UISalesPromotion.giftPackageStartTime[1] + UISalesPromotion.giftPackages[1].timeLimit;
            string tempKey2 = "GIFTPACKAGESTARTTIME" + 2;
            tempValue = UISalesPromotion.giftPackageStartTime[2].ToString();
            PlayerPrefs.SetString(tempKey2, tempValue);
        }
        else if (index == 2)
        {
            UISalesPromotion.giftPackageStartTime[2] = DateTimeControl.getNowTimeSeconds();
            string tempKey = "GIFTPACKAGESTARTTIME" + 2;
            tempValue = UISalesPromotion.giftPackageStartTime[2].ToString();
            PlayerPrefs.SetString(tempKey, tempValue);
        }
    }


    /// <summary>
    /// Accepts either a pay name or an SKU and forwards the matching SKU to
    /// DoodlePurchase.Purchase; the name ending in x maps to diamond_1, and an unknown name does
    /// nothing.
    /// </summary>
    public void ZjzBuySuccess(string name) {
        Debug.Log("====> ZjzBuySuccess==="+name);
            if (name.Equals("特价甩卖1") || name.Equals("sale_1"))
            {
                DoodlePurchase.Purchase("sale_1");
                return;
            }
            else if (name.Equals("特价甩卖2") || name.Equals("sale_2"))
            {
                DoodlePurchase.Purchase("sale_2");
                return;
            }
            else if (name.Equals("特价甩卖3") || name.Equals("sale_3"))
            {
                DoodlePurchase.Purchase("sale_3");
                return;
            }
            else if (name.Equals("特价甩卖4") || name.Equals("sale_4"))
            {
                DoodlePurchase.Purchase("sale_4");
                return;
            }
            else if (name.Equals("特价甩卖5") || name.Equals("sale_5"))
            {
                DoodlePurchase.Purchase("sale_5");
                return;
            }
            else if (name.Equals("特价甩卖6") || name.Equals("sale_6"))
            {
                DoodlePurchase.Purchase("sale_6");
                return;
            }
            else if (name.Equals("特价甩卖x"))
            {
                DoodlePurchase.Purchase("diamond_1");
                return; 
            }
        }
    }
