/*
 * Keeps one PlayerLevelStruct per LevelData entry, each saved as one comma-separated string under
 * "PlayerLevel" plus its ID. loadData rebuilds the list and must run before any lookup. The other
 * methods change the shared object in place, so GameData.currentPlayerLevel sees the change, and
 * then rewrite its key.
 */
using UnityEngine;
using System.Collections.Generic;

// The player's state of a level.
public class PlayerLevelStruct {
    public int levelID;
    public int isUnlock;
    public int isGetStarSecond;
    public int isGetStarThird;
    /// <summary>
    /// 0 until the first AddGrade, since the saved default is 0.
    /// </summary>
    public int stars;               // the best result, 1..3
}

public static class PlayerLevelData {
    static List<PlayerLevelStruct> levels = new List<PlayerLevelStruct>();

    // Builds a state for every level of the table from the saved one; a new player has level 1 unlocked.
    public static void loadData() {
        levels = new List<PlayerLevelStruct>();
        for (int id = 1; LevelData.getLevelData(id) != null; id++) {
            // Saved as unlock,second,third,stars; "1,1,0,2" is an unlocked level that has the
            // second star, no third and a best of 2.
            string[] v = PlayerPrefs.GetString("PlayerLevel" + id, (id == 1 ? "1" : "0") + ",0,0,0").Split(',');
            PlayerLevelStruct level = new PlayerLevelStruct();
            level.levelID = id;
            level.isUnlock = int.Parse(v[0]);
            level.isGetStarSecond = int.Parse(v[1]);
            level.isGetStarThird = int.Parse(v[2]);
            level.stars = int.Parse(v[3]);
            levels.Add(level);
        }
    }

    public static PlayerLevelStruct getPlayerLevelData(int levelID) {
        return levels.Find(l => l.levelID == levelID);
    }

    public static void unLockLevel(PlayerLevelStruct level, int isUnlock) {
        level.isUnlock = isUnlock;
        save(level);
    }

    // Keeps the best number of stars.
    public static void AddGrade(PlayerLevelStruct level, int stars) {
        // A worse result keeps the best: stars 2 and a new result of 1 leave 2.
        level.stars = Mathf.Max(level.stars, stars);
        save(level);
    }

    public static void gainStarSecond(PlayerLevelStruct level) {
        level.isGetStarSecond = 1;
        save(level);
    }

    public static void gainStarThird(PlayerLevelStruct level) {
        level.isGetStarThird = 1;
        save(level);
    }

    static void save(PlayerLevelStruct l) {
        // The field order must match the parse order in loadData.
        PlayerPrefs.SetString("PlayerLevel" + l.levelID, l.isUnlock + "," + l.isGetStarSecond + "," + l.isGetStarThird + "," + l.stars);
        PlayerPrefs.Save();
    }
}
