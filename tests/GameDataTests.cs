/*
 * Exercises the game's saved-data rules directly through its static data classes, with little or
 * no UI involved. Each test starts from fresh saved data through GameRun.Start. Some tests then
 * call EngineLoop.StartScene("Main") to reload the scene and check what is read back. Together
 * they cover experience carry-over between grades, the persistence of a bought, upgraded and
 * equipped robot and of spent gold, best-star keeping, and the padding helpers.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the saved data rests on.</summary>
public class GameDataTests
{
    [Fact]
    public void ExperienceRaisesTheGradeEachTimeItReachesTheNextFigure()
    {
        GameRun.Start();
        // next is the experience figure for grade 2. With next 100 and grade 3's figure 250,
        // adding 99 stays at grade 1. Adding 251 more then reaches grade 2 with 250 carried over,
        // and that exactly reaches grade 3 with 0 left.
        int next = LevelExperience.getLevelExperienceData(2).experienceNum;
        GameData.AddExperience(next - 1);
        Assert.Equal(1, GameData.gradeNum);
        int after = LevelExperience.getLevelExperienceData(3).experienceNum;
        GameData.AddExperience(1 + after);
        Assert.Equal(3, GameData.gradeNum);
        Assert.Equal(0, GameData.experienceNum);
    }

    [Fact]
    public void PurchaseAndUpgradeAreReadBackWhenTheGameStartsAgain()
    {
        GameRun.Start();
        PlayerRobotStruct robot = PlayerRobotData.getPlayerRobotData(2);
        PlayerRobotData.setBuyState(robot);
        PlayerRobotData.upgradeRobot(robot);
        GameData.setCurrentPlayerRobot(robot);
        GameData.ReduceGold(300);

        // Reloading the scene rebuilds the data from what was saved, so the assertions below see
        // stored values rather than the objects changed above.
        EngineLoop.StartScene("Main");
        // The equipped robot is a new object after the reload, but it is the same one the data
        // table now returns for group 2.
        Assert.NotSame(robot, GameData.currentPlayerRobot);
        Assert.Same(PlayerRobotData.getPlayerRobotData(2), GameData.currentPlayerRobot);
        Assert.Equal(WeaponBuyState.IsBuy, GameData.currentPlayerRobot.buyState);
        Assert.Equal(2, GameData.currentPlayerRobot.gradeID);
        // The player ID follows the robot's group and its new grade, both 2 here.
        Assert.Equal(PlayerData.findPlayerID(2, 2), GameData.currentPlayerRobot.playerID);
        // Fresh data starts with 2000 gold, and 300 spent leaves 1700.
        Assert.Equal(1700, GameData.goldNum);
    }

    [Fact]
    public void StarsStayAtTheirBest()
    {
        GameRun.Start();
        PlayerLevelStruct level = PlayerLevelData.getPlayerLevelData(1);
        PlayerLevelData.AddGrade(level, 3);
        // A later, lower result of 1 star must not replace the 3 already stored.
        PlayerLevelData.AddGrade(level, 1);
        EngineLoop.StartScene("Main");
        Assert.Equal(3, PlayerLevelData.getPlayerLevelData(1).stars);
    }

    [Fact]
    public void CompletionStringPadsAndCentres()
    {
        // completionString pads on the right up to the width, and a longer string comes back
        // unchanged.
        Assert.Equal("ab   ", PublicTools.completionString("ab", 5));
        Assert.Equal("abcdef", PublicTools.completionString("abcdef", 3));
        // Centring "ab" in 7 adds 5 spaces: 2 before it and 3 after, so the odd space goes on the
        // right.
        Assert.Equal("  ab   ", PublicTools.completionStringCenter("ab", 7));
        Assert.Equal("abcdef", PublicTools.completionStringCenter("abcdef", 3));
    }
}
