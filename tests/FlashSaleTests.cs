using System;
using UnityEngine;
using Xunit;

public class FlashSaleTests : IDisposable
{
    const long HOUR = 3600;

    // Init reads a package's bought mark only when it is saved, so a mark left by an earlier test
    // would outlive its fresh saved data; gameUIName is kept in memory too.
    public FlashSaleTests()
    {
        UISalesPromotion.isOverGiftPackagePurchase = new int[4];
        GameData.gameUIName = UIName.Levels;
    }

    public void Dispose() { GameData.gameUIName = UIName.Levels; }

    // Unlocks level 4 through the game's own call and opens the Main scene again.
    static void UnlockLevel4AndOpenMain()
    {
        PlayerLevelData.unLockLevel(PlayerLevelData.getPlayerLevelData(4), 1);
        EngineLoop.StartScene("Main");
        EngineLoop.Frame();
    }

    static void MoveStartTimesBack(long seconds)
    {
        for (int i = 0; i < 3; i++)
        {
            string key = "GIFTPACKAGESTARTTIME" + i;
            PlayerPrefs.SetString(key, (long.Parse(PlayerPrefs.GetString(key)) - seconds).ToString());
        }
        UISalesPromotion.Init();
    }

    [Fact]
    public void HubSaleButtonShowsTheFirstPackageUnpaidPurchaseGrantsNothing()
    {
        GameRun.Start();
        UnlockLevel4AndOpenMain();
        GameRun.Do("click btnSale");
        GameRun.Do("wait 1");
        string screen = GameRun.Screen();
        Assert.Contains("nowPrice \"70% off Only 4.99$\"", screen);
        Assert.Contains("salePicture sprite=diamond_03", screen);
        Assert.Contains("saleGoodsNum \"400\"", screen);
        Assert.Contains("giftGoodsNum \"5000\"", screen);
        Assert.Matches("timeShow \"(48:00:00|47:59:5[0-9])\"", screen);
        Assert.Contains("btnRobots [disabled]", screen);

        GameRun.Do("click btnPurchase");
        GameRun.Do("wait 1");
        Assert.Equal(2000, GameData.goldNum);
        Assert.Equal(50, GameData.diamondNum);
        Assert.Equal(0, PlayerPrefs.GetInt("ISOVERGIFTPACKAGEPURCHASE1"));
        Assert.Contains("4.99$", GameRun.Screen());

        GameRun.Do("click UISalesPromotion(Clone)/btnExit");
        Assert.DoesNotContain("UISalesPromotion", GameRun.Screen());
        Assert.DoesNotContain("[disabled]", GameRun.Screen().Split("levels")[0]);
        GameRun.NoErrors();
    }

    [Fact]
    public void MainOpensOnTheFlashSaleScreenOverTheHub()
    {
        GameRun.Start();
        GameData.gameUIName = UIName.FlashSale;
        UnlockLevel4AndOpenMain();
        Assert.Contains("btnSale [disabled]", GameRun.Screen());
        Assert.Contains("4.99$", GameRun.Screen());
        GameRun.Do("click UISalesPromotion(Clone)/btnExit");
        Assert.Contains("UIMain", GameRun.Screen());
        Assert.DoesNotContain("UISalesPromotion", GameRun.Screen());
        GameRun.NoErrors();
    }

    [Fact]
    public void ScheduleFollowsTheTimeLimitsAndPassesOverABoughtPackage()
    {
        GameRun.Start();
        Assert.False(UISalesPromotion.isStartSalePromotion);
        Assert.DoesNotContain("btnSale", GameRun.Screen());
        UnlockLevel4AndOpenMain();
        Assert.Equal(0, UISalesPromotion.currentGiftPackageIndex);

        MoveStartTimesBack(49 * HOUR);
        Assert.Equal(1, UISalesPromotion.currentGiftPackageIndex);
        GameRun.Do("click btnSale");
        GameRun.Do("wait 1");
        Assert.Contains("19.99$", GameRun.Screen());
        Assert.Matches("timeShow \"(47:00:00|46:59:5[0-9])\"", GameRun.Screen());
        GameRun.Do("click UISalesPromotion(Clone)/btnExit");

        MoveStartTimesBack(48 * HOUR);
        Assert.Equal(2, UISalesPromotion.currentGiftPackageIndex);
        MoveStartTimesBack(72 * HOUR);
        Assert.Equal(-1, UISalesPromotion.currentGiftPackageIndex);
        Assert.True(UISalesPromotion.isEndSalePromotion);
        EngineLoop.StartScene("Main");
        EngineLoop.Frame();
        Assert.DoesNotContain("btnSale", GameRun.Screen());

        // Back in the second package's time: owning the missile passes it over, the third still follows.
        MoveStartTimesBack(-120 * HOUR);
        Assert.Equal(1, UISalesPromotion.currentGiftPackageIndex);
        PlayerWeaponData.setBuyWeapon(PlayerWeaponData.getPlayerWeaponData(UISalesPromotion.playerMissileId));
        UISalesPromotion.Init();
        Assert.True(UISalesPromotion.isEndSalePromotion);
        MoveStartTimesBack(48 * HOUR);
        Assert.Equal(2, UISalesPromotion.currentGiftPackageIndex);
        GameRun.NoErrors();
    }

    [Fact]
    public void PurchaseCallbackGrantsTheGoodsAndMovesOnToTheNextPackage()
    {
        GameRun.Start();
        UnlockLevel4AndOpenMain();
        GameRun.Do("click btnSale");
        UISalesPromotion.Instance.ZjzBuySuccess("特价甩卖1");
        Assert.Equal(2000 + 5000, GameData.goldNum);
        Assert.Equal(50 + 400, GameData.diamondNum);
        GameRun.Do("wait 1");
        string screen = GameRun.Screen();
        Assert.Contains("nowPrice \"70% off Only 19.99$\"", screen);
        Assert.Contains("giftPicture sprite=DD", screen);
        Assert.Contains("giftGoodsType", screen);

        UISalesPromotion.Instance.ZjzBuySuccess("特价甩卖2");
        Assert.Equal(450 + 700, GameData.diamondNum);
        Assert.Equal((int)WeaponBuyState.IsBuy, PlayerWeaponData.getPlayerWeaponData(UISalesPromotion.playerMissileId).weaponBuyState);
        GameRun.Do("wait 1");
        screen = GameRun.Screen();
        Assert.Contains("49.99$", screen);
        Assert.Contains("saleRobotGoodsNum \"2000\"", screen);
        Assert.DoesNotContain("saleParent", screen);

        UISalesPromotion.Instance.ZjzBuySuccess("特价甩卖3");
        Assert.Equal(1150 + 2200, GameData.diamondNum);
        Assert.Equal(WeaponBuyState.IsBuy, PlayerRobotData.getPlayerRobotData(UISalesPromotion.playerRobotId).buyState);
        GameRun.Do("wait 1");
        Assert.DoesNotContain("UISalesPromotion", GameRun.Screen());
        Assert.DoesNotContain("btnRobots [disabled]", GameRun.Screen());

        GameData.loadData();
        Assert.Equal(7000, GameData.goldNum);
        UISalesPromotion.Init();
        Assert.True(UISalesPromotion.isEndSalePromotion);
        GameRun.NoErrors();
    }
}
