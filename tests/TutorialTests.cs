/*
 * Plays the first level's new-player lessons in order: walk, rotate, gun, missile, fire. Each
 * lesson shows its text in the hint panel and sometimes a marker such as a hand over a weapon
 * button. When a lesson ends, its flag is written to the saved prefs file. The later tests mark
 * lessons as done in GameData first and then restart with keepSavedData, so the level resumes at
 * the next lesson. Helpers read the hint text off the rendered screen and check markers by path.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// The lesson hints exactly as hintInfoLabel shows them, in lesson order.
    /// </summary>
    const string Walk = "使用操纵杆移动机器人.", Rotate = "您可以通过屏幕边缘的光标从视图中找到敌人.",
        Gun = "按住机枪按钮射击附近的敌人.", Missile = "锁定敌人时发射导弹.", Fire = "按住开火按钮在其上滑动以瞄准敌人.";
    /// <summary>
    /// Paths to the hand markers that sit under the gun and missile buttons.
    /// </summary>
    const string GunHand = "WeaponBtnBullet(Clone)/UIHandHint(Clone)", MissileHand = "WeaponBtnMissile(Clone)/UIHandHint(Clone)";

    [Fact]
    public void NewPlayersLevelOneRunsEveryLessonOnceAndIsWon()
    {
        GameRun.Start("Play");
        Assert.Equal(1, GameData.currentPlayerLevel.levelID);
        Assert.Equal(Walk, Hint());
        Assert.True(Has("hintWalk"));

        GameRun.Do("drag directionJoy 0 40");
        // Walking alone does not end the lesson; the release below does.
        GameRun.Do("wait 1.9");
        Assert.Equal(Walk, Hint());
        GameRun.Do("release");
        GameRun.Do("wait 0.2");
        Assert.Equal(Rotate, Hint());
        Assert.True(Has("hintRotate") && !Has("hintWalk") && Saved("Walk"));

        // The rotate hint lasts about 4 s: it still shows at 3.7 s and is replaced by 4.1 s.
        GameRun.Do("wait 3.7");
        Assert.Equal(Rotate, Hint());
        GameRun.Do("wait 0.4");
        Assert.Equal(Gun, Hint());
        Assert.True(!Has("hintRotate") && Has(GunHand) && Saved("Rotate"));

        GameRun.Do("press WeaponBtnBullet(Clone)");
        WaitFor(() => GameController.instance.aiGunLead.hasDeath, Gun, GunHand, null);
        GameRun.Do("release");
        Assert.Equal(Missile, Hint());
        Assert.True(!Has(GunHand) && !Has(MissileHand) && Saved("Gun"));
        // The missile hand appears only after about 4 s without a missile hit.
        GameRun.Do("wait 4");
        Assert.True(Has(MissileHand));

        // A missile is fired every half second until the lesson's enemy dies.
        WaitFor(() => GameController.instance.aiMissileLead.hasDeath, Missile, MissileHand, "click WeaponBtnMissile(Clone)");
        Assert.True(!Has(MissileHand) && Saved("Missile"));
        GameRun.Do("wait 2");
        // 120 is the hint panel's position once it has slid out.
        Assert.Equal(120f, PlayerCommands.Find("UIHintPanel(Clone)").transform.localPosition.y);
        GameRun.Do("wait 1.2");
        Assert.Equal(Fire, Hint());

        GameRun.Do("press btFire");
        WaitFor(() => GameController.instance.aiFireLead.hasDeath, Fire, "hintFire", null);
        Assert.True(GameController.instance.isSuccess && Has("UIPlaySuccess(Clone)"));
        GameRun.Do("wait 2.2");
        Assert.True(!Has("hintFire") && Saved("Fire"));
        GameRun.NoErrors();

        // With every lesson saved, level 1 runs again without hints, markers or lesson enemies.
        GameRun.Start("Play", keepSavedData: true);
        GameRun.Do("wait 5");
        Assert.Equal(1, GameData.currentPlayerLevel.levelID);
        Assert.Null(Hint());
        Assert.True(!Has("hintWalk") && !Has("hintRotate") && !Has(GunHand) && !Has(MissileHand));
        Assert.Null(GameController.instance.aiGunLead);
        GameRun.NoErrors();
    }

    [Fact]
    public void LevelOneLeftAfterTheWalkLessonResumesAtRotateWithTheGunLead()
    {
        GameRun.Start();
        GameData.setOverNewPlayerLeadWalk();
        GameRun.Start("Play", keepSavedData: true);
        Assert.Equal(Rotate, Hint());
        // Resuming at rotate still spawns the gun lesson's enemy ahead of its lesson.
        Assert.NotNull(GameController.instance.aiGunLead);
        GameRun.Do("wait 4.1");
        Assert.Equal(Gun, Hint());
        Assert.True(Has(GunHand));
        GameRun.NoErrors();
    }

    // The missile lesson's enemy falls to gun and missiles before the hand is due: no hand comes.
    [Fact]
    public void MissileLessonWonBeforeItsHandLeavesNoHand()
    {
        StartAtTheGunLesson();
        GameRun.Do("press WeaponBtnBullet(Clone)");
        WaitFor(() => GameController.instance.aiGunLead.hasDeath, Gun, GunHand, null);
        // The clicks run without waits, so the enemy dies well within the 4 s before the hand
        // would show.
        for (int i = 0; i < 90 && !GameController.instance.aiMissileLead.hasDeath; i++) GameRun.Do("click WeaponBtnMissile(Clone)");
        Assert.True(Saved("Missile") && !Has(MissileHand));
        GameRun.Do("wait 4");
        Assert.False(Has(MissileHand));
        GameRun.NoErrors();
    }

    // The fire lesson's enemy falls while its hint still slides in: the hint slides out all the same.
    [Fact]
    public void FireLessonWonWhileItsHintSlidesInHidesTheHint()
    {
        StartAtTheGunLesson();
        GameRun.Do("press WeaponBtnBullet(Clone)");
        // Holding the gun through the missile lesson clears it; each step is 0.1 s, up to 40 s in
        // all.
        for (int i = 0; i < 400 && !Saved("Missile"); i++) GameRun.Do("wait 0.1");
        for (int i = 0; i < 90 && !GameController.instance.aiFireLead.hasDeath; i++) GameRun.Do("click WeaponBtnMissile(Clone)");
        GameRun.Do("wait 1.5");
        Assert.Equal(Fire, Hint());
        GameRun.Do("wait 2");
        Assert.Equal(120f, PlayerCommands.Find("UIHintPanel(Clone)").transform.localPosition.y);
        GameRun.NoErrors();
    }

    /// <summary>
    /// Marks walk and rotate as done and then restarts in Play, so the level opens at the gun
    /// lesson.
    /// </summary>
    static void StartAtTheGunLesson()
    {
        GameRun.Start();
        GameData.setOverNewPlayerLeadWalk();
        GameData.setOverNewPlayerLeadRotate();
        GameRun.Start("Play", keepSavedData: true);
    }

    /// <summary>Waits (doing the action each half second) until done, the hint and marker showing all along.</summary>
    static void WaitFor(Func<bool> done, string hint, string marker, string action)
    {
        // At most 60 half-second steps, so 30 s of game time. The hint and marker are checked
        // before each step, so a marker that disappears early fails the test.
        for (int i = 0; i < 60 && !done(); i++)
        {
            Assert.Equal(hint, Hint());
            Assert.True(Has(marker));
            if (action != null) GameRun.Do(action);
            GameRun.Do("wait 0.5");
        }
        Assert.True(done());
    }

    /// <summary>The hint panel's text as the screen shows it, or null with no panel.</summary>
    static string Hint()
    {
        string screen = GameRun.Screen();
        int i = screen.IndexOf("hintInfoLabel \"");
        if (i < 0) return null;
        i += "hintInfoLabel \"".Length;
        // The text runs up to the next quote and is trimmed of the padding around it.
        return screen.Substring(i, screen.IndexOf('"', i) - i).Trim();
    }

    /// <summary>
    /// Find throws ArgumentException for a missing path, and that is read here as absent.
    /// </summary>
    static bool Has(string path)
    {
        try { PlayerCommands.Find(path); return true; }
        catch (ArgumentException) { return false; }
    }

    static bool Saved(string lesson)
    {
        // The prefs file named by UNITY_PLAYERPREFS holds one key, a tab, then the value; a
        // finished lesson is stored as 1.
        return File.ReadAllText(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")).Contains("isOverNewPlayerLead" + lesson + "\t1");
    }
}
