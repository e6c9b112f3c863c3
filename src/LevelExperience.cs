using System.Collections.Generic;

// A row of Resources/LevelExperience.txt: the experience that takes the player from gradeNum - 1 to gradeNum.
public class LevelExperienceStruct {
    public int gradeNum;
    public int experienceNum;
}

public static class LevelExperience {
    static List<LevelExperienceStruct> grades = PublicTools.loadTable<LevelExperienceStruct>("LevelExperience");

    public static LevelExperienceStruct getLevelExperienceData(int gradeNum) {
        return grades.Find(g => g.gradeNum == gradeNum);
    }
}
