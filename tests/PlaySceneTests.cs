/*
 * Plays real levels frame by frame through GameRun.Do commands, such as wait, press, drag and
 * release. It reads the outcome from the rendered screen and from the singletons GameController,
 * RobotControl, UIPlay and LockAimDetect. The tests check winning and losing, weapon magazine and
 * reload display, the fast-move cool-down, joystick clamping and spring-back, and the boss level.
 * A new StartPlay replaces the previous level, so one test can play a level twice.
 */
using System;
using UnityEngine;
using Xunit;

public class PlaySceneTests
{
    // Level 2 (WipeOut, 4 enemies) on fresh saved data, every lesson over; the first robot.
    static void StartLevelTwo() { StartLevel(2, false); }

    /// <summary>
    /// The setup action runs inside StartPlay, so buying the laser there takes effect in the saved
    /// data the level reads. The short wait that follows lets the level's UI and enemies appear
    /// before the first check.
    /// </summary>
    static void StartLevel(int id, bool withLaser)
    {
        GameRun.StartPlay(id, () => { if (withLaser) PlayerWeaponData.setBuyWeapon(PlayerWeaponData.getPlayerLaserData()[0]); });
        GameRun.Do("wait 0.2");
    }

    /// <summary>
    /// Steps the game in 0.1 s frames until done holds or the time runs out, then fails with the
    /// limit in the message. For example, done checked after 3 waits means about 0.3 s of game time
    /// passed.
    /// </summary>
    static void WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) GameRun.Do("wait 0.1");
        Assert.True(done(), "not within " + seconds + " s");
    }

    /// <summary>
    /// fillAmount runs from 0 to 1 and is how the buttons draw magazine level, reload progress and
    /// cool-down.
    /// </summary>
    static float Fill(string path) { return PlayerCommands.Find(path).GetComponent<UISprite>().fillAmount; }

    [Fact]
    public void WipeOutEndsWonByKillsAndLostWhenThePlayerRobotFalls()
    {
        StartLevelTwo();
        string screen = GameRun.Screen();
        Assert.Contains("shield sprite= w=200", screen);
        Assert.Contains("blood sprite= w=200", screen);
        Assert.Contains("levelInfo \"等级 1\"", screen);
        Assert.Contains("progressLabel \"  0/4    \"", screen);

        GameRun.Do("press btFire");
        AIControl first = LockAimDetect.Instance.currentLockedAI;
        Assert.NotNull(first);
        GameRun.Do("wait 1");
        Assert.True(first.currentShieldNum < first.maxShieldNum);
        // The rocket marker has shrunk from its full radius onto the locked enemy.
        Vector2 size = LockAimDetect.Instance.getLockedAiWidthAndHeight();
        // The marker's width ends at the larger side of the locked enemy's on-screen size.
        Assert.Equal((int)Mathf.Max(size.x, size.y), PlayerCommands.Find("rocketLockSprite").GetComponent<UISprite>().width);
        WaitFor(() => first.hasDeath, 20);
        GameRun.Do("wait 0.2");
        Assert.Contains("progressLabel \"  1/4    \"", GameRun.Screen());
        // Once its target dies, the lock moves to another living enemy.
        Assert.NotEqual(first, LockAimDetect.Instance.currentLockedAI);

        GameController game = GameController.instance;
        WaitFor(() => game.isGameOver, 60);
        Assert.True(game.isSuccess);
        // seaCount is 0 after this win and 4 after the loss below, where no enemy was killed.
        Assert.Equal(0, game.seaCount);
        Assert.True(game.endTime > game.startTime);
        // At game over the play UI is switched off, so fire is disabled even while it is still
        // held.
        Assert.False(UIPlay.instance.enabled);
        Assert.Contains("btFire [disabled]", GameRun.Screen());
        GameRun.Do("release");
        GameRun.NoErrors();

        // Never firing: four enemies wear the robot down, shield first.
        StartLevelTwo();
        game = GameController.instance;
        WaitFor(() => RobotControl.instance.currentShieldNum < RobotControl.instance.maxShieldNum, 20);
        // Damage goes to the shield first, so blood is still full when the shield first drops.
        Assert.Equal(RobotControl.instance.maxBloodNum, RobotControl.instance.currentBloodNum);
        WaitFor(() => game.isGameOver, 90);
        Assert.False(game.isSuccess);
        Assert.Equal(0, RobotControl.instance.currentBloodNum);
        Assert.False(UIPlay.instance.enabled);
        Assert.Equal(4, game.seaCount);
        GameRun.NoErrors();
    }

    [Fact]
    public void WeaponButtonShowsMagazineThenReloadAndFastMoveCoolsDown()
    {
        // Gun D: 30 rounds, 2 s reload.
        StartLevelTwo();
        WeaponEmitter gun = RobotControl.instance.leftWeaponEmitter;
        const string fill = "WeaponBtnBullet(Clone)/LoadTimeSprite";
        // A full magazine shows as a full button.
        Assert.Equal(1f, Fill(fill));
        GameRun.Do("press WeaponBtnBullet(Clone)");
        GameRun.Do("wait 1");
        // One second of fire empties part of the 30 rounds, and the button mirrors the weapon's
        // own ratio.
        Assert.InRange(Fill(fill), 0.5f, 0.8f);
        Assert.Equal(gun.getCurrentMagazineCountRatio(), Fill(fill));
        WaitFor(() => gun.currentState == WeaponState.RELOAD, 4);
        GameRun.Do("release");
        // Holding through the reload with an empty magazine, the fill now shows reload progress
        // instead of rounds.
        Assert.Equal(0f, gun.getCurrentMagazineCountRatio());
        Assert.InRange(Fill(fill), 0f, 0.1f);
        GameRun.Do("wait 1");
        // One second of the 2 s reload fills about half.
        Assert.InRange(Fill(fill), 0.45f, 0.55f);
        GameRun.Do("wait 1.1");
        Assert.Equal(WeaponState.NORMAL, gun.currentState);
        Assert.Equal(1f, gun.getCurrentMagazineCountRatio());
        Assert.Equal(1f, Fill(fill));

        // The first robot moves fast (no fly button); 3 s cool-down.
        Assert.DoesNotContain("btFly", GameRun.Screen());
        GameRun.Do("press btFastMove");
        GameRun.Do("wait 1");
        // The fast move carries the robot more than 10 units forward within a second.
        Assert.True(RobotControl.instance.transform.position.z > 10);
        Assert.Contains("btFastMove [disabled]", GameRun.Screen());
        // One second of the 3 s cool-down shows about a third.
        Assert.InRange(Fill("btFastMove/spriteReloadTime"), 0.3f, 0.4f);
        GameRun.Do("wait 2.1");
        // After 3.1 s the button is enabled again.
        Assert.Contains("btFastMove\n", GameRun.Screen());
        Assert.Equal(1f, Fill("btFastMove/spriteReloadTime"));
        GameRun.NoErrors();
    }

    [Fact]
    public void JoystickClampsToItsRadiusMovesTheRobotAndSpringsBack()
    {
        StartLevelTwo();
        Transform knob = UIPlay.instance.directionJoy.target;
        GameRun.Do("drag directionJoy 200 0");
        // The drag is 200 px right but the knob stops at 60, the joystick's radius.
        Assert.Equal(new Vector3(60, 0, 0), knob.localPosition);
        GameRun.Do("wait 0.5");
        // The direction is normalized, so the clamped drag still gives unit length.
        Assert.Equal(new Vector2(1, 0), UIPlay.instance.joyDirection);
        // Half a second at full tilt moves the robot 4 to 5 units along x.
        Assert.InRange(RobotControl.instance.transform.position.x, 4, 5);
        GameRun.Do("release");
        GameRun.Do("wait 1");
        Assert.Equal(Vector3.zero, knob.localPosition);
        Assert.Equal(Vector2.zero, UIPlay.instance.joyDirection);
        Vector3 stopped = RobotControl.instance.transform.position;

        // Inside the radius the knob follows the finger; past it, it stays on the circle.
        GameRun.Do("drag directionJoy 0 30");
        Assert.Equal(0f, knob.localPosition.x, 3);
        Assert.Equal(30f, knob.localPosition.y, 3);
        GameRun.Do("release");
        // Pressed again before it has sprung back: the knob stays under the held finger.
        GameRun.Do("drag directionJoy -90 120");
        GameRun.Do("wait 0.5");
        // (-90, 120) is 150 long; scaling it to the 60 radius by 0.4 gives (-36, 48).
        Assert.Equal(-36f, knob.localPosition.x, 3);
        Assert.Equal(48f, knob.localPosition.y, 3);
        GameRun.Do("release");
        GameRun.Do("wait 1");
        Assert.Equal(Vector3.zero, knob.localPosition);
        Vector3 moved = RobotControl.instance.transform.position - stopped;
        // The second drag pointed left and up, which moves the robot toward -x and +z.
        Assert.True(moved.x < 0 && moved.z > 0);
        GameRun.NoErrors();
    }

    [Fact]
    public void LaserStopsWhenTheFingerLeavesItsReloadingButton()
    {
        // Laser D: 30 ticks, then a 3 s reload during which its button is disabled.
        StartLevel(2, true);
        WeaponEmitter laser = RobotControl.instance.topWeaponEmitter;
        GameRun.Do("press WeaponBtnLaser(Clone)");
        WaitFor(() => laser.currentState == WeaponState.RELOAD, 4);
        // During reload the laser's button is disabled even with the finger still on it.
        Assert.Contains("WeaponBtnLaser(Clone) [disabled]", GameRun.Screen());
        GameRun.Do("release");
        WaitFor(() => laser.currentState == WeaponState.NORMAL, 4);
        GameRun.Do("wait 1");
        // A full magazine one second after the reload proves the laser did not fire again once
        // released.
        Assert.Equal(1f, laser.getCurrentMagazineCountRatio());
        GameRun.NoErrors();
    }

    [Fact]
    public void BossLevelShowsTheBossByItsOwnBarAndIsWonWhenItFalls()
    {
        StartLevel(5, false);
        GameRun.Do("press btFire");
        GameRun.Do("wait 1");
        string screen = GameRun.Screen();
        Assert.Contains("bossInfo", screen);
        // Locking the boss shows the boss bar in place of the per-enemy info panel.
        Assert.DoesNotContain("thisAiInfo(Clone)", screen);
        Assert.Same(GameController.instance.bossControl, LockAimDetect.Instance.currentLockedAI);
        WaitFor(() => GameController.instance.isGameOver, 60);
        Assert.True(GameController.instance.isSuccess);
        Assert.True(GameController.instance.bossControl.hasDeath);
        GameRun.Do("wait 1");
        // The first win of the boss level moves the player to chapter 2.
        Assert.Equal(2, GameData.currentChapterNum);

        // Won again: the chapter moved on at the first clear only.
        GameRun.Do("release");
        // btnReset replays the same level from the result screen.
        GameRun.Do("click btnReset");
        GameRun.Do("press btFire");
        WaitFor(() => GameController.instance.isGameOver, 60);
        GameRun.Do("wait 1");
        Assert.Equal(2, GameData.victorySuccessCount);
        Assert.Equal(2, GameData.currentChapterNum);
        GameRun.NoErrors();
    }
}
