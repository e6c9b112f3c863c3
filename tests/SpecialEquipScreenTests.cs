/*
 * Walks the special-equipment screen, where each group is chosen by its own button (btnDefense1 to
 * 4). btnDefenseState buys, equips or opens the upgrade panel depending on ownership. While the
 * upgrade panel, a prompt or the settings panel is open, the back button and the state button are
 * disabled. The tests trace gold through each purchase and upgrade, the grade requirements for
 * buying and upgrading, the top-grade state, and how far the scrolling list can move.
 */
using UnityEngine;
using Xunit;

public class SpecialEquipScreenTests
{
    [Fact]
    public void BuyEquipUpgradeAndBackToTheHub()
    {
        GameRun.Start();
        GameRun.Do("click btnSpecialEquips");
        GameRun.Do("click btnDefense2");
        Assert.Contains("自动回血:", GameRun.Screen());
        // Group 2 costs 600.
        Assert.Contains("Label \"   600 \"", GameRun.Screen());
        GameRun.Do("click btnDefenseState");
        // The gold label refreshes right away to the new total.
        Assert.Equal(2000 - 600, GameData.goldNum);
        Assert.Contains("goldLabel \"1400\"", GameRun.Screen());
        Assert.Contains("Label \"  装备  \"", GameRun.Screen());
        GameRun.Do("click btnDefenseState");
        Assert.Equal(2, GameData.currentPlayerSpecialEquip.groupID);

        GameRun.Do("click btnDefenseState");
        // With the upgrade panel open, back and state are both disabled.
        Assert.Contains("btnBack [disabled]", GameRun.Screen());
        Assert.Contains("btnDefenseState [disabled]", GameRun.Screen());
        Assert.Contains("currentPercentage \"5%\"", GameRun.Screen());
        Assert.Contains("upgradePercentage \"10%\"", GameRun.Screen());
        // Grade 1 shows 5% and grade 2 shows 10%; the upgrade costs 400.
        Assert.Contains("Label \"   400\"", GameRun.Screen());
        GameRun.Do("click btnUpgrade");
        Assert.Equal(1400 - 400, GameData.goldNum);
        Assert.Contains("currentPercentage \"10%\"", GameRun.Screen());
        Assert.Contains("spriteUpgrade sprite=升级B", GameRun.Screen());
        // Grade 3 needs player grade 3.
        Assert.Contains("btnUpgrade [disabled]", GameRun.Screen());
        Assert.Contains("等级 3", GameRun.Screen());
        GameRun.Do("click btnExit");
        Assert.DoesNotContain("UISpecialEquipUpgrade", GameRun.Screen());
        // After the panel closes, the equipped group's state button stays disabled.
        Assert.Contains("btnDefenseState [disabled]", GameRun.Screen());

        // Group 3 costs 2500: the prompt, and closing it gives the screen back.
        GameRun.Do("click btnDefense3");
        GameRun.Do("click btnDefenseState");
        Assert.Contains("金币不足", GameRun.Screen());
        Assert.Contains("btnBack [disabled]", GameRun.Screen());
        Assert.Contains("btnDefenseState [disabled]", GameRun.Screen());
        GameRun.Do("click btnOk");
        Assert.DoesNotContain("btnBack [disabled]", GameRun.Screen());
        // The failed purchase leaves the 1000 gold untouched.
        Assert.Equal(1000, GameData.goldNum);

        GameRun.Do("click btnSetting");
        // The settings panel also disables back until its own btnExit closes it.
        Assert.Contains("btnBack [disabled]", GameRun.Screen());
        GameRun.Do("click UISetting(Clone)/btnExit");
        Assert.DoesNotContain("btnBack [disabled]", GameRun.Screen());
        GameRun.Do("click btnBack");
        Assert.Contains("UIMain", GameRun.Screen());
        Assert.DoesNotContain("UISpecialEquipsShow", GameRun.Screen());
        GameRun.NoErrors();
    }

    [Fact]
    public void GradeNeededToBuyAndHighestGrade()
    {
        GameRun.Start();
        GameRun.Do("click btnSpecialEquips");
        // Group 4 needs grade 2: shown, and the button takes no click.
        GameRun.Do("click btnDefense4");
        Assert.Contains("btnDefenseState [disabled]", GameRun.Screen());
        Assert.Contains("Label \" 等级 2  \"", GameRun.Screen());

        // The experience and gold make room for every upgrade; gold becomes 12000.
        GameData.AddExperience(2100);
        GameData.AddGold(10000);
        GameRun.Do("click btnDefense1");
        // Group 1 is already equipped on fresh data, so one click opens its upgrade panel.
        GameRun.Do("click btnDefenseState");
        for (int i = 0; i < 4; i++) GameRun.Do("click btnUpgrade");
        Assert.Equal(5, GameData.currentPlayerSpecialEquip.gradeID);
        // Each grade costs 400 more than the last: 400, 800, 1200, then 1600, for 4000 in all.
        Assert.Equal(12000 - 400 - 800 - 1200 - 1600, GameData.goldNum);
        // Each grade adds 5%, so grade 5 shows 25%.
        Assert.Contains("currentPercentage \"25%\"", GameRun.Screen());
        Assert.Contains("spriteUpgrade sprite=升级S", GameRun.Screen());
        GameRun.Do("click btnUpgrade");
        // At grade 5 a further click spends nothing.
        Assert.Equal(8000, GameData.goldNum);
        GameRun.Do("click btnExit");
        // The top grade shows a gold background and the top-grade label on the disabled state
        // button.
        Assert.Contains("btnDefenseState [disabled]\n      Background sprite=TongYongAnNiu_JinSe w=100\n      Label \"最高\"", GameRun.Screen());

        GameRun.NoErrors();
    }

    [Fact]
    public void FrontAndNextStopAtTheEnds()
    {
        GameRun.Start();
        GameRun.Do("click btnSpecialEquips");
        Transform list = PlayerCommands.Find("scrollView").transform;
        GameRun.Do("click btnNext");
        GameRun.Do("wait 1");
        // One Next moves the list to -500.
        Assert.Equal(-500f, list.localPosition.x);
        for (int i = 0; i < 8; i++) { GameRun.Do("click btnNext"); GameRun.Do("wait 1"); }
        // Extra Next clicks stop at -1500, the far end.
        Assert.Equal(-1500f, list.localPosition.x);
        for (int i = 0; i < 8; i++) { GameRun.Do("click btnFront"); GameRun.Do("wait 1"); }
        // Extra Front clicks stop at -250, the near end.
        Assert.Equal(-250f, list.localPosition.x);
        GameRun.NoErrors();
    }
}
