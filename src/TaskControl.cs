/*
 * Reads each counter straight from PlayerPrefs on every get, with 0 for a key never saved, so no
 * cached copy can fall out of step. Setters write the new total and flush at once. Callers pass
 * the full count, not an increment: setOverLevelNum(overLevelNum + 1) records one more win.
 */
using UnityEngine;

// The task counters: levels won, in all and by mode. Saved at once.
public static class TaskControl {

    public static int overLevelNum { get { return PlayerPrefs.GetInt("overLevelNum", 0); } }
    public static int overWipeOutNum { get { return PlayerPrefs.GetInt("overWipeOutNum", 0); } }
    public static int overDefenseNum { get { return PlayerPrefs.GetInt("overDefenseNum", 0); } }
    public static int overSnipeNum { get { return PlayerPrefs.GetInt("overSnipeNum", 0); } }
    public static int overBossNum { get { return PlayerPrefs.GetInt("overBossNum", 0); } }

    public static void setOverLevelNum(int num) { save("overLevelNum", num); }
    public static void setOverWipeOutNum(int num) { save("overWipeOutNum", num); }
    public static void setOverDefenseNum(int num) { save("overDefenseNum", num); }
    public static void setOverSnipeNum(int num) { save("overSnipeNum", num); }
    public static void setOverBossNum(int num) { save("overBossNum", num); }

    static void save(string key, int num) {
        PlayerPrefs.SetInt(key, num);
        PlayerPrefs.Save();
    }
}
