using UnityEngine;
using Xunit;

public class ResultScreensTests
{
    // Level 1 past the new player's lessons, with the gear of the given group equipped.
    static void StartLevelOne(int equipGroup = 1)
    {
        GameRun.StartPlay(1, () =>
        {
            GameData.setOverShowRate();
            PlayerSpecialEquipStruct equip = PlayerSpecialEquipData.getPlayerSpecialEquip().Find(e => e.groupID == equipGroup);
            PlayerSpecialEquipData.setBuySpecialEquip(equip);
            GameData.setCurrentPlayerSpecialEquip(equip);
        });
    }

    // Level 1 rules: within 120 s, and own blood over 50%. Its reward: 300 gold, 60 experience.
    [Fact]
    public void WinStarsAndRewardsByEvaluateRule()
    {
        // Fire at once: both rules met, three stars; the experience gear (group 5, 5%) raises it
        // (60 * 1.05f falls just under 63 in float and is cut to 62, as the game counts it).
        StartLevelOne(5);
        GameRun.Do("press btFire");
        GameRun.Do("wait 40");
        string screen = GameRun.Screen();
        Assert.Contains("star_03 sprite=Star_Da ", screen);
        Assert.Contains("state_03 sprite= ", screen);
        Assert.Contains("goldLabel \"300\"", screen);
        Assert.Contains("expLabel \"62\"", screen);
        Assert.Equal(3, PlayerLevelData.getPlayerLevelData(1).stars);
        GameRun.Do("release");
        GameRun.Do("click btnReset");
        GameRun.Do("wait 0.1");
        Assert.DoesNotContain("UIPlaySuccess", GameRun.Screen());
        Assert.Contains("progressLabel \"  0/3    \"", GameRun.Screen());

        // Stand 45 s under fire first: blood under half, the third star missed; the reward gear
        // (group 6, 5%) raises the gold. The hub then shows level 2 open and the gold.
        StartLevelOne(6);
        GameRun.Do("wait 45");
        GameRun.Do("press btFire");
        GameRun.Do("wait 45");
        screen = GameRun.Screen();
        Assert.Contains("star_02 sprite=Star_Xiao ", screen);
        Assert.Contains("star_03 sprite=Star_Da_DiBan ", screen);
        Assert.Contains("state_02 sprite= ", screen);
        Assert.Contains("state_03 sprite=NULL ", screen);
        Assert.Contains("goldLabel \"315\"", screen);
        Assert.Contains("expLabel \"60\"", screen);
        PlayerLevelStruct level = PlayerLevelData.getPlayerLevelData(1);
        Assert.Equal(new[] { 1, 0, 2 }, new[] { level.isGetStarSecond, level.isGetStarThird, level.stars });
        Assert.Equal(1, TaskControl.overWipeOutNum);
        Assert.Equal(1, GameData.victorySuccessCount);
        // A minute of play brings the small full-screen ad; it stays until its back is tapped.
        Assert.Contains("UIShowFullScreenSmall(Clone)", screen);
        GameRun.Do("click spriteBack");
        Assert.DoesNotContain("UIShowFullScreenSmall", GameRun.Screen());
        GameRun.Do("release");
        GameRun.Do("click btnNextLevel");
        GameRun.Do("wait 0.1");
        screen = GameRun.Screen();
        Assert.Contains("btnLevel_02\n", screen);
        Assert.Contains("btnLevel_03 [disabled]", screen);
        Assert.Contains("goldLabel \"2315\"", screen);
        GameRun.NoErrors();
    }

    [Fact]
    public void WinThatRaisesTheGradeShowsTheLevelUp()
    {
        StartLevelOne();
        GameData.AddExperience(90);
        GameRun.Do("press btFire");
        bool shown = false;
        for (int i = 0; i < 120 && !shown; i++)
        {
            GameRun.Do("wait 0.5");
            shown = GameRun.Screen().Contains("winTitleLabel \"升级\"");
        }
        Assert.True(shown);
        Assert.Equal(2, GameData.gradeNum);
    }

    [Fact]
    public void LossShowsTheThreeLinesAndRetryStartsTheLevelAgain()
    {
        StartLevelOne();
        GameRun.Do("wait 120");
        string screen = GameRun.Screen();
        Assert.Contains("evaluateInfo_01 \"1:完成关卡.\"", screen);
        Assert.Contains("evaluateInfo_02 \"2:120 秒内完成关卡.\"", screen);
        Assert.Contains("evaluateInfo_03 \"3:核心机器人拥有超过 50% 生命值.\"", screen);
        Assert.DoesNotContain("UIPlaySuccess", screen);
        Assert.Equal(2000, GameData.goldNum);
        Assert.Equal(0, PlayerLevelData.getPlayerLevelData(2).isUnlock);

        GameRun.Do("click btnReset");
        GameRun.Do("wait 0.1");
        screen = GameRun.Screen();
        Assert.DoesNotContain("UIPlayFail", screen);
        Assert.Contains("btnPause\n", screen);
        Assert.False(GameController.instance.isGameOver);
        GameRun.NoErrors();
    }

    [Fact]
    public void PauseContinueAndThePauseTime()
    {
        StartLevelOne();
        GameRun.Do("wait 2");
        GameRun.Do("click btnPause");
        Assert.Contains("UIPlayPause", GameRun.Screen());
        Assert.Contains("btFire [disabled]", GameRun.Screen());
        Assert.Equal(0f, Time.timeScale);
        GameRun.Do("click btnMusic");
        GameRun.Do("click btnSound");
        Assert.Contains("Background sprite=Music_Guan", GameRun.Screen());
        Assert.Contains("Background sprite=Sound_Guan", GameRun.Screen());
        Assert.False(GameData.isMusicOpen || GameData.isSoundOpen);
        GameRun.Do("drag sliderScreen 30 0");
        GameRun.Do("release sliderScreen");
        GameRun.Do("wait 3");

        // The level ends while paused: the win waits for continue.
        GameController.instance.setGameOver(true);
        Assert.True(GameController.instance.isSetComplete);
        Assert.DoesNotContain("UIPlaySuccess", GameRun.Screen());
        GameRun.Do("click btnContinue");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3.2f, UIPlayPause.pauseTime, 1);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("screenSensitivityRatio"));
        Assert.DoesNotContain("UIPlayPause", GameRun.Screen());
        Assert.Contains("UIPlaySuccess", GameRun.Screen());
        // The two seconds of play before the pause count, the pause does not.
        Assert.Equal(2f, UIPlaySuccess.instance.playGameTime, 1);

        // Finish from the pause ends the game and opens the hub.
        StartLevelOne();
        GameRun.Do("click btnPause");
        GameRun.Do("click btnFinish");
        GameRun.Do("wait 0.1");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Contains("btnLevel_01", GameRun.Screen());
        GameRun.NoErrors();
    }
}
