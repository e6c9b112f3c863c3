/*
 * Holds the player's progress, settings and tutorial flags in static fields, and saves each of
 * them in PlayerPrefs under a key equal to the field's name. loadData must run before anything
 * reads these fields. It reads every key with a new player's default, loads the level, robot,
 * weapon and special-equipment lists, and then points each current field at an object from those
 * lists by its saved ID. Each setter changes the field and writes its key together, so memory and
 * disk agree after every call. The in-memory fields keep their values across scene loads because
 * they are static, but they start from C# defaults on each launch.
 */
using UnityEngine;

// The player's saved state. Every setter saves at once; loadData reads it all back.
public static class GameData {
    public const int ROBOTMAXGRADE = 5;
    // A new player's money: enough for the cheapest items.
    const int NEWPLAYERGOLD = 2000;
    const int NEWPLAYERDIAMOND = 50;

    public static int goldNum;
    public static int diamondNum;
    /// <summary>
    /// Starts at 1 for a new player; AddExperience raises it.
    /// </summary>
    public static int gradeNum;
    public static int experienceNum;    // gathered toward the next grade

    // The very objects that the Player*Data lists hand out.
    public static PlayerLevelStruct currentPlayerLevel;
    public static PlayerRobotStruct currentPlayerRobot;
    public static PlayerWeapon currentWeanponNature;
    public static PlayerSpecialEquipStruct currentPlayerSpecialEquip;

    /// <summary>
    /// Tutorial flags: each is 0 until its matching setOver method stores 1, and nothing in this
    /// class sets one back to 0.
    /// </summary>
    public static int isOverNewPlayerLeadEnterGame;
    public static int isOverNewPlayerLeadEnterLevelTwo;
    public static int isOverNewPlayerLeadWalk;
    public static int isOverNewPlayerLeadRotate;
    public static int isOverNewPlayerLeadFire;
    public static int isOverNewPlayerLeadGun;
    public static int isOverNewPlayerLeadLaser;
    public static int isOverNewPlayerLeadMissile;
    public static int isOverNewPlayerLeadRobotBuy;
    public static int isOverNewPlayerLeadRobotUpgrade;
    public static int isOverNewPlayerLeadWeaponBuy;
    public static int isOverNewPlayerLeadWeaponUpgrade;

    /// <summary>
    /// Saved as 1 or 0 and on by default; loadData reads any saved value other than 1 as off.
    /// </summary>
    public static bool isMusicOpen;
    public static bool isSoundOpen;
    /// <summary>
    /// Defaults to 0.5 and is the only value here that is saved as a float.
    /// </summary>
    public static float screenSensitivityRatio;
    public static int currentChapterNum;
    public static int lastTimeGameResult;   // 1 the last game was won
    public static int victorySuccessCount;  // wins in a row
    public static int isOverShowRate;

    // In memory only.
    public static float timeShowFullScreenSmall;
    public static float startGameTime;
    public static UIName gameUIName;
    public static MoneyType shopMoneyType;

    // Reads every saved value and the player's lists; what is not saved starts as a new player's.
    public static void loadData() {
        // A default applies only when the key was never written, so a saved 0 gold stays 0.
        goldNum = PlayerPrefs.GetInt("goldNum", NEWPLAYERGOLD);
        diamondNum = PlayerPrefs.GetInt("diamondNum", NEWPLAYERDIAMOND);
        gradeNum = PlayerPrefs.GetInt("gradeNum", 1);
        experienceNum = PlayerPrefs.GetInt("experienceNum", 0);

        isOverNewPlayerLeadEnterGame = PlayerPrefs.GetInt("isOverNewPlayerLeadEnterGame", 0);
        isOverNewPlayerLeadEnterLevelTwo = PlayerPrefs.GetInt("isOverNewPlayerLeadEnterLevelTwo", 0);
        isOverNewPlayerLeadWalk = PlayerPrefs.GetInt("isOverNewPlayerLeadWalk", 0);
        isOverNewPlayerLeadRotate = PlayerPrefs.GetInt("isOverNewPlayerLeadRotate", 0);
        isOverNewPlayerLeadFire = PlayerPrefs.GetInt("isOverNewPlayerLeadFire", 0);
        isOverNewPlayerLeadGun = PlayerPrefs.GetInt("isOverNewPlayerLeadGun", 0);
        isOverNewPlayerLeadLaser = PlayerPrefs.GetInt("isOverNewPlayerLeadLaser", 0);
        isOverNewPlayerLeadMissile = PlayerPrefs.GetInt("isOverNewPlayerLeadMissile", 0);
        isOverNewPlayerLeadRobotBuy = PlayerPrefs.GetInt("isOverNewPlayerLeadRobotBuy", 0);
        isOverNewPlayerLeadRobotUpgrade = PlayerPrefs.GetInt("isOverNewPlayerLeadRobotUpgrade", 0);
        isOverNewPlayerLeadWeaponBuy = PlayerPrefs.GetInt("isOverNewPlayerLeadWeaponBuy", 0);
        isOverNewPlayerLeadWeaponUpgrade = PlayerPrefs.GetInt("isOverNewPlayerLeadWeaponUpgrade", 0);

        isMusicOpen = PlayerPrefs.GetInt("isMusicOpen", 1) == 1;
        isSoundOpen = PlayerPrefs.GetInt("isSoundOpen", 1) == 1;
        screenSensitivityRatio = PlayerPrefs.GetFloat("screenSensitivityRatio", 0.5f);
        currentChapterNum = PlayerPrefs.GetInt("currentChapterNum", 1);
        lastTimeGameResult = PlayerPrefs.GetInt("lastTimeGameResult", 0);
        victorySuccessCount = PlayerPrefs.GetInt("victorySuccessCount", 0);
        isOverShowRate = PlayerPrefs.GetInt("isOverShowRate", 0);

        // The lists load before the current items are picked, because each pick searches a list.
        // In the other order, the level pick would search an empty or old list and get null or a
        // stale object.
        PlayerLevelData.loadData();
        PlayerRobotData.loadData();
        PlayerWeaponData.loadData();
        PlayerSpecialEquipData.loadData();
        // A saved level ID that is missing from the table makes getPlayerLevelData return null.
        currentPlayerLevel = PlayerLevelData.getPlayerLevelData(PlayerPrefs.GetInt("currentPlayerLevel", 1));
        currentPlayerRobot = PlayerRobotData.getPlayerRobotData(PlayerPrefs.GetInt("currentPlayerRobot", 1));
        currentWeanponNature = PlayerWeaponData.getPlayerWeaponData(PlayerPrefs.GetInt("currentWeanponNature", 1));
        int equipGroup = PlayerPrefs.GetInt("currentPlayerSpecialEquip", 1);
        // The equipment is the first entry whose groupID equals the saved group, which is 1 by
        // default.
        currentPlayerSpecialEquip = PlayerSpecialEquipData.getPlayerSpecialEquip().Find(e => e.groupID == equipGroup);
    }

    /// <summary>
    /// Writes one key and flushes PlayerPrefs to disk at once, so a setter's change is stored
    /// before it returns.
    /// </summary>
    static void save(string key, int value) {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Amounts are applied as given with no floor, so a caller that must not overdraw checks
    /// goldNum or diamondNum first.
    /// </summary>
    public static void AddGold(int num) { goldNum += num; save("goldNum", goldNum); }
    public static void ReduceGold(int num) { goldNum -= num; save("goldNum", goldNum); }
    public static void AddDiamond(int num) { diamondNum += num; save("diamondNum", diamondNum); }
    public static void ReduceDiamond(int num) { diamondNum -= num; save("diamondNum", diamondNum); }

    // Raises the grade each time the experience reaches the next grade's figure.
    public static void AddExperience(int num) {
        experienceNum += num;
        // Surplus experience carries over. With grade 1, experience 50, grade 2 needing 100 and
        // grade 3 needing 200, adding 300 gives 350. Since 350 ≥ 100, 250 is left at grade 2;
        // since 250 ≥ 200, 50 is left at grade 3. The loop stops at a grade that needs more, or at
        // the first grade with no table entry, where experience just accumulates.
        LevelExperienceStruct next = LevelExperience.getLevelExperienceData(gradeNum + 1);
        while (next != null && experienceNum >= next.experienceNum) {
            experienceNum -= next.experienceNum;
            gradeNum++;
            next = LevelExperience.getLevelExperienceData(gradeNum + 1);
        }
        // gradeNum is only set here; the Save inside the next call flushes it together with
        // experienceNum.
        PlayerPrefs.SetInt("gradeNum", gradeNum);
        save("experienceNum", experienceNum);
    }

    /// <summary>
    /// Only an ID is stored: levelID for the level, groupID for the robot and the equipment, and
    /// weaponNatureID for the weapon. loadData maps it back to the list object, and a null argument
    /// throws when its ID is read.
    /// </summary>
    public static void setCurrentPlayerLevel(PlayerLevelStruct level) { currentPlayerLevel = level; save("currentPlayerLevel", level.levelID); }
    public static void setCurrentPlayerRobot(PlayerRobotStruct robot) { currentPlayerRobot = robot; save("currentPlayerRobot", robot.groupID); }
    public static void setCurrentWeanponNature(PlayerWeapon weapon) { currentWeanponNature = weapon; save("currentWeanponNature", weapon.weaponNatureID); }
    public static void setCurrentPlayerSpecialEquip(PlayerSpecialEquipStruct equip) { currentPlayerSpecialEquip = equip; save("currentPlayerSpecialEquip", equip.groupID); }

    public static void setOverNewPlayerLeadEnterGame() { isOverNewPlayerLeadEnterGame = 1; save("isOverNewPlayerLeadEnterGame", 1); }
    public static void setOverNewPlayerLeadEnterLevelTwo() { isOverNewPlayerLeadEnterLevelTwo = 1; save("isOverNewPlayerLeadEnterLevelTwo", 1); }
    public static void setOverNewPlayerLeadWalk() { isOverNewPlayerLeadWalk = 1; save("isOverNewPlayerLeadWalk", 1); }
    public static void setOverNewPlayerLeadRotate() { isOverNewPlayerLeadRotate = 1; save("isOverNewPlayerLeadRotate", 1); }
    public static void setOverNewPlayerLeadFire() { isOverNewPlayerLeadFire = 1; save("isOverNewPlayerLeadFire", 1); }
    public static void setOverNewPlayerLeadGun() { isOverNewPlayerLeadGun = 1; save("isOverNewPlayerLeadGun", 1); }
    public static void setOverNewPlayerLeadLaser() { isOverNewPlayerLeadLaser = 1; save("isOverNewPlayerLeadLaser", 1); }
    public static void setOverNewPlayerLeadMissile() { isOverNewPlayerLeadMissile = 1; save("isOverNewPlayerLeadMissile", 1); }
    public static void setOverNewPlayerLeadRobotBuy() { isOverNewPlayerLeadRobotBuy = 1; save("isOverNewPlayerLeadRobotBuy", 1); }
    public static void setOverNewPlayerLeadRobotUpgrade() { isOverNewPlayerLeadRobotUpgrade = 1; save("isOverNewPlayerLeadRobotUpgrade", 1); }
    public static void setOverNewPlayerLeadWeaponBuy() { isOverNewPlayerLeadWeaponBuy = 1; save("isOverNewPlayerLeadWeaponBuy", 1); }
    public static void setOverNewPlayerLeadWeaponUpgrade() { isOverNewPlayerLeadWeaponUpgrade = 1; save("isOverNewPlayerLeadWeaponUpgrade", 1); }

    /// <summary>
    /// Music and sound store 1 or 0, which matches the == 1 test in loadData.
    /// </summary>
    public static void OpenMusic() { isMusicOpen = true; save("isMusicOpen", 1); }
    public static void CloseMusic() { isMusicOpen = false; save("isMusicOpen", 0); }
    public static void OpenSound() { isSoundOpen = true; save("isSoundOpen", 1); }
    public static void CloseSound() { isSoundOpen = false; save("isSoundOpen", 0); }

    /// <summary>
    /// Same immediate flush as save, but through SetFloat.
    /// </summary>
    public static void setScreenSensitivityRatio(float ratio) {
        screenSensitivityRatio = ratio;
        PlayerPrefs.SetFloat("screenSensitivityRatio", ratio);
        PlayerPrefs.Save();
    }

    public static void setCurrentChapterNum(int num) { currentChapterNum = num; save("currentChapterNum", num); }
    public static void setLastTimeGameResult(int result) { lastTimeGameResult = result; save("lastTimeGameResult", result); }
    /// <summary>
    /// A win adds one to the streak and a loss resets it to 0, each saved at once.
    /// </summary>
    public static void setGameSucccess() { victorySuccessCount++; save("victorySuccessCount", victorySuccessCount); }
    public static void setGameFail() { victorySuccessCount = 0; save("victorySuccessCount", 0); }
    public static void setOverShowRate() { isOverShowRate = 1; save("isOverShowRate", 1); }
}
