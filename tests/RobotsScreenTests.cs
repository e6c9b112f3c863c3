/*
 * Walks the robot shop screen: paging with btnFront and btnNext, buying, equipping and upgrading
 * through the same btnRobotState button, and the prompts that block the screen. The state button's
 * action depends on the robot shown: buy when not owned, equip when owned, and open the upgrade
 * panel when equipped. It is disabled when the player's grade is too low. The last test covers the
 * buy tutorial, which takes over the screen once level 3 is unlocked.
 */
using UnityEngine;
using Xunit;

public class RobotsScreenTests
{
    [Fact]
    public void BuyEquipUpgradeAndBackToTheHub()
    {
        GameRun.Start();
        GameRun.Do("click btnRobots");
        // The list opens on the first group, so there is nothing before it.
        Assert.Contains("btnFront [disabled]", GameRun.Screen());

        // Group 3 costs 5000 gold: the prompt, and closing it gives the screen back.
        GameRun.Do("click btnNext");
        GameRun.Do("click btnNext");
        GameRun.Do("click btnRobotState");
        // While the prompt is up, the back button is disabled. Closing the prompt must enable it
        // again and leave gold untouched.
        Assert.Contains("金币不足", GameRun.Screen());
        Assert.Contains("btnBack [disabled]", GameRun.Screen());
        GameRun.Do("click btnOk");
        Assert.DoesNotContain("UIPromptInfo", GameRun.Screen());
        Assert.DoesNotContain("btnBack [disabled]", GameRun.Screen());
        Assert.Equal(2000, GameData.goldNum);

        GameRun.Do("click btnFront");
        // btnFront returns to group 2, whose price of 800 is affordable.
        Assert.Contains("探索者", GameRun.Screen());
        GameRun.Do("click btnRobotState");
        Assert.Equal(2000 - 800, GameData.goldNum);
        Assert.Contains("Label \"  装备  \"", GameRun.Screen());
        // The same button now equips the robot just bought.
        GameRun.Do("click btnRobotState");
        Assert.Equal(2, GameData.currentPlayerRobot.groupID);

        // Clicking on the equipped robot opens its upgrade panel.
        GameRun.Do("click btnRobotState");
        Assert.Contains("currentRobotGrade \"等级  1\"", GameRun.Screen());
        GameRun.Do("click btnUpgrade");
        Assert.Contains("currentRobotGrade \"等级  2\"", GameRun.Screen());
        Assert.Contains("upgradeRobotGrade \"等级  3\"", GameRun.Screen());
        // Buying left 1200, and the upgrade from grade 1 to 2 costs 600.
        Assert.Equal(1200 - 600, GameData.goldNum);
        Assert.Equal(2, PlayerRobotData.getPlayerRobotData(2).gradeID);

        GameRun.Do("click btnExit");
        // btnExit closes only the upgrade panel; btnBack then leaves the screen for the hub.
        Assert.DoesNotContain("UIRobotUpgrade", GameRun.Screen());
        GameRun.Do("click btnBack");
        Assert.Contains("UIMain", GameRun.Screen());
        Assert.DoesNotContain("UIRobotsShow", GameRun.Screen());
        GameRun.NoErrors();
    }

    [Fact]
    public void BuyAndUpgradeRefusedForTheGrade()
    {
        GameRun.Start();
        GameRun.Do("click btnRobots");
        // Group 4 needs grade 3: the button shows it and takes no click.
        for (int i = 0; i < 3; i++) GameRun.Do("click btnNext");
        Assert.Contains("btnRobotState [disabled]", GameRun.Screen());
        Assert.Contains("等级 3", GameRun.Screen());
        GameRun.Do("click btnRobotState");
        // The disabled button ignores the click: nothing is bought and the diamonds stay at their
        // starting 50.
        Assert.Equal(WeaponBuyState.NoBuy, PlayerRobotData.getPlayerRobotData(4).buyState);
        Assert.Equal(50, GameData.diamondNum);
        Assert.DoesNotContain("UIPromptInfo", GameRun.Screen());

        // Grade 3 of the equipped robot needs player grade 3 too: the prompt, nothing spent.
        PlayerRobotData.upgradeRobot(GameData.currentPlayerRobot);
        // Three steps back from group 4 reach group 1, the robot equipped on fresh data.
        for (int i = 0; i < 3; i++) GameRun.Do("click btnFront");
        GameRun.Do("click btnRobotState");
        GameRun.Do("click btnUpgrade");
        Assert.Contains("等级不够", GameRun.Screen());
        Assert.Equal(2, GameData.currentPlayerRobot.gradeID);
        Assert.Equal(2000, GameData.goldNum);
        GameRun.Do("click btnOk");
        // Closing the prompt leaves the upgrade panel open.
        Assert.Contains("UIRobotUpgrade", GameRun.Screen());
        GameRun.NoErrors();
    }

    [Fact]
    public void BuyTutorialOnceLevelThreeIsUnlocked()
    {
        GameRun.Start();
        PlayerLevelData.unLockLevel(PlayerLevelData.getPlayerLevelData(3), 1);
        GameRun.Do("click btnRobots");
        // It shows group 2 with only the state button usable.
        Assert.Contains("点击这里购买探索者", GameRun.Screen());
        Assert.Contains("btnBack [disabled]", GameRun.Screen());
        GameRun.Do("click btnRobotState");
        // The first click buys and the second equips.
        GameRun.Do("click btnRobotState");
        // Equipped: the tutorial ends and points at the back button alone.
        Assert.Equal(1, GameData.isOverNewPlayerLeadRobotBuy);
        Assert.Equal(2, GameData.currentPlayerRobot.groupID);
        // Once equipped, the state button is disabled so only the back button remains.
        Assert.Contains("btnRobotState [disabled]", GameRun.Screen());
        Assert.DoesNotContain("btnBack [disabled]", GameRun.Screen());
        GameRun.NoErrors();
    }
}
