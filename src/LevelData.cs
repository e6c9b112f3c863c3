using System.Collections.Generic;

// A row of Resources/LevelData.txt.
public class LevelStruct {
    public int levelID;
    public LevelMode levelMode;
    public int aiCount;             // enemy robots of the level
    public int evaluateOneType;     // the second star's rule: 1 seconds, 2 own blood %, 3 defended blood %, 4 enemies
    public int evaluateOneNum;
    public int evaluateTwoType;     // the third star's rule
    public int evaluateTwoNum;
    public int rewardGoldNum;
    public int baseExperienceNum;
}

public static class LevelData {
    static List<LevelStruct> levels = PublicTools.loadTable<LevelStruct>("LevelData");

    public static LevelStruct getLevelData(int levelID) {
        return levels.Find(l => l.levelID == levelID);
    }
}
