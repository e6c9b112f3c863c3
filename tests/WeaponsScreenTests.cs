/*
 * Walks the weapon shop. Its gun and laser tabs each show a grid of weapon slots, and
 * btnWeaponState buys, equips or opens the upgrade panel for the selected slot. The helpers read a
 * sprite name, the state button and its label by object path. The tests follow gold, the slot's
 * state picture and grade letter, and the damage figure through each step. They also check the
 * grade lock and the top-grade state, which both disable the state button.
 */
using UnityEngine;
using Xunit;

public class WeaponsScreenTests
{
    static string Sprite(string path) { return PlayerCommands.Find(path).GetComponent<UISprite>().spriteName; }
    static UIButton StateButton() { return PlayerCommands.Find("btnWeaponState").GetComponent<UIButton>(); }
    static string StateLabel() { return StateButton().GetComponentInChildren<UILabel>().text; }

    [Fact]
    public void BuyEquipUpgradeTheFirstLaserAndBack()
    {
        GameRun.Start();
        GameRun.Do("click btnWeapons");
        GameRun.Do("click btnLaser");
        // Only the selected tab's grid is shown.
        Assert.Contains("gridLaser", GameRun.Screen());
        Assert.DoesNotContain("gridGun", GameRun.Screen());

        // The second laser costs 3000 gold: the prompt, and closing it gives the screen back.
        GameRun.Do("click gridLaser/btnWeapon_02");
        GameRun.Do("click btnWeaponState");
        Assert.Contains("金币不足", GameRun.Screen());
        Assert.Contains("btnBack [disabled]", GameRun.Screen());
        // The prompt also disables the tab buttons until it is closed.
        Assert.Contains("btnGun [disabled]", GameRun.Screen());
        GameRun.Do("click btnOk");
        Assert.DoesNotContain("btnBack [disabled]", GameRun.Screen());
        Assert.Equal(2000, GameData.goldNum);

        GameRun.Do("click gridLaser/btnWeapon_01");
        Assert.Contains("标准激光", GameRun.Screen());
        Assert.Contains("damage \"40\"", GameRun.Screen());
        // Before a purchase, the label shows the price, here 500.
        Assert.Equal("  500", StateLabel());
        Assert.Equal("wuQiCao_ZhuangTai_03", Sprite("gridLaser/btnWeapon_01/assemblePicture"));
        GameRun.Do("click btnWeaponState");
        // 500 spent from 2000 leaves 1500.
        Assert.Equal(1500, GameData.goldNum);
        Assert.Equal("装备", StateLabel());
        Assert.Equal("wuQiCao_ZhuangTai_02", Sprite("gridLaser/btnWeapon_01/assemblePicture"));
        GameRun.Do("click btnWeaponState");
        // The first laser equipped has nature ID 10.
        Assert.Equal(10, GameData.currentWeanponNature.weaponNatureID);
        Assert.Equal("wuQiCao_ZhuangTai_01", Sprite("gridLaser/btnWeapon_01/assemblePicture"));
        Assert.Equal("升级", StateLabel());

        GameRun.Do("click btnWeaponState");
        Assert.Contains("btnGun [disabled]", GameRun.Screen());
        Assert.Equal("升级D", Sprite("currentGrade"));
        Assert.Equal(" 250  ", PlayerCommands.Find("btnUpgrade").GetComponentInChildren<UILabel>().text);
        // The upgrade panel puts one weapon model under the equipment position.
        Assert.Equal(1, OnGUICameraControl.Instance.weaponEquipmentPosition.childCount);
        GameRun.Do("click btnUpgrade");
        Assert.Equal("升级C", Sprite("currentGrade"));
        Assert.Equal("升级B", Sprite("upgradeGrade"));
        // Grade D to C costs 250, so 1500 becomes 1250.
        Assert.Equal(1250, GameData.goldNum);
        GameRun.Do("click btnExit");
        Assert.DoesNotContain("UIWeaponUpgrade", GameRun.Screen());
        Assert.Equal("C", Sprite("gridLaser/btnWeapon_01/gradePicture"));
        // The slot shows the new grade letter, and damage rises from 40 to 50.
        Assert.Contains("damage \"50\"", GameRun.Screen());

        GameRun.Do("click btnBack");
        Assert.Contains("UIMain", GameRun.Screen());
        Assert.DoesNotContain("UIWeaponsShow", GameRun.Screen());
        GameRun.NoErrors();
    }

    [Fact]
    public void StateButtonFollowsGradeAndOwnership()
    {
        GameRun.Start();
        GameRun.Do("click btnWeapons");
        // The ninth gun is picked by its own button, first click or not.
        GameRun.Do("click gridGun/btnWeapon_09");
        Assert.StartsWith("毁灭者机枪", PlayerCommands.Find("lableWeaponInfo").GetComponent<UILabel>().text);
        GameRun.Do("click btnLaser");

        // The third laser needs grade 2: locked, and its button takes no click.
        GameRun.Do("click gridLaser/btnWeapon_03");
        Assert.False(StateButton().isEnabled);
        Assert.Equal("等级 2", StateLabel());
        GameRun.Do("click btnWeaponState");
        Assert.Equal(2000, GameData.goldNum);
        // The locked laser, ID 12, stays unbought and no gold is spent.
        Assert.Equal(WeaponBuyState.NoBuy, (WeaponBuyState)PlayerWeaponData.getPlayerWeaponData(12).weaponBuyState);

        // An equal grade is enough to buy.
        GameData.AddExperience(LevelExperience.getLevelExperienceData(2).experienceNum);
        // Selecting another slot first makes the screen refresh the third laser's state.
        GameRun.Do("click gridLaser/btnWeapon_02");
        GameRun.Do("click gridLaser/btnWeapon_03");
        Assert.True(StateButton().isEnabled);
        Assert.Equal("  1500", StateLabel());

        // The equipped gun at the top grade: no upgrade left.
        GameRun.Do("click btnGun");
        while (GameData.currentWeanponNature.weaponGrade < WeaponGrade.S) PlayerWeaponData.upgradeWeapon(GameData.currentWeanponNature);
        GameRun.Do("click gridGun/btnWeapon_01");
        Assert.False(StateButton().isEnabled);
        // The top-grade label replaces both the price and the upgrade action.
        Assert.Equal("最高", StateLabel());
        GameRun.NoErrors();
    }
}
