using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, on fresh saved data, and drives it through the
/// player's commands.</summary>
public static class GameRun
{
    public static void Start(string scene = "Main", bool keepSavedData = false)
    {
        if (!keepSavedData)
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        EngineLoop.Reset();
        EngineLoop.StartScene(scene);
        EngineLoop.Frame();
    }

    /// <summary>The play scene on level id, on fresh saved data with every lesson of the new player
    /// over; setUp runs on that data first.</summary>
    public static void StartPlay(int id, Action setUp = null)
    {
        Start();
        GameData.setOverNewPlayerLeadEnterGame();
        GameData.setOverNewPlayerLeadEnterLevelTwo();
        GameData.setOverNewPlayerLeadWalk();
        GameData.setOverNewPlayerLeadRotate();
        GameData.setOverNewPlayerLeadFire();
        GameData.setOverNewPlayerLeadGun();
        GameData.setOverNewPlayerLeadLaser();
        GameData.setOverNewPlayerLeadMissile();
        GameData.setOverNewPlayerLeadWeaponBuy();
        if (setUp != null) setUp();
        PlayerLevelStruct level = PlayerLevelData.getPlayerLevelData(id);
        PlayerLevelData.unLockLevel(level, 1);
        GameData.setCurrentPlayerLevel(level);
        Start("Play", keepSavedData: true);
    }

    /// <summary>Runs a player command; a command the player refuses fails the test.</summary>
    public static void Do(string command)
    {
        string output = PlayerCommands.Execute(command);
        if (!command.StartsWith("show")) Assert.Equal("", output);
    }

    public static string Screen() { return PlayerCommands.Show(); }

    public static void NoErrors() { Assert.Empty(EngineLoop.Errors); }
}
