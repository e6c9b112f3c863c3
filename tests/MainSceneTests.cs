/*
 * Drives the hub scene the way a player would. The first test saves gold and a level unlock, then
 * restarts with keepSavedData so the hub is built from them; it checks the rendered screen text
 * and that a locked level button stays inert. The second test feeds Program.Main a scripted
 * command stream on stdin and captures what it prints, so it swaps the process-wide Console
 * streams and restores them afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
    [Fact]
    public void StartOpensTheHubWithSavedGoldAndOnlyUnlockedLevels()
    {
        GameRun.Start();
        GameData.AddGold(345);
        PlayerLevelData.unLockLevel(PlayerLevelData.getPlayerLevelData(2), 1);
        GameRun.Start("Main", keepSavedData: true);

        string screen = GameRun.Screen();
        // 2000 starting gold plus the 345 added before the restart.
        Assert.Contains("goldLabel \"2345\"", screen);
        Assert.Contains("btnLevel_01\n", screen);
        Assert.Contains("btnLevel_02\n", screen);
        Assert.Contains("btnLevel_03 [disabled]", screen);
        // Level 3 is still locked, so the click must leave the Main scene loaded.
        GameRun.Do("click btnLevel_03");
        Assert.Equal("Main", Application.loadedLevelName);
        GameRun.NoErrors();
    }

    [Fact]
    public void PlayerRunsPipedCommands()
    {
        GameRun.Start();
        TextReader stdin = Console.In;
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        try
        {
            // Each line is one command. The stream ends with quit, which must make Main return 0
            // instead of waiting for more input.
            Console.SetIn(new StringReader("show\nclick btnRobots\nshow\nquit\n"));
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(new string[0]));
        }
        finally { Console.SetIn(stdin); Console.SetOut(stdout); }
        string text = output.ToString();
        // Each command is echoed after "> ", and show prints the object tree, which includes the
        // clone names of both screens.
        Assert.Contains("> click btnRobots", text);
        Assert.Contains("UIMain(Clone)", text);
        Assert.Contains("UIRobotsShow(Clone)", text);
    }
}
