using System.Collections.Generic;

// A row of Resources/SpecialEquipData.txt: a special gear of one group at one grade.
public class SpecialEquipStruct {
    public int specialEquipID;
    public int groupID;
    public int gradeID;
    public int unlockGrade;
    public int upgradePirce;        // gold to buy (grade 1) or to reach this grade
    public int effectTypeNum;       // the effect, in percent
    public string equipName;
    public string equipDescribe;
}

public static class SpecialEquipData {
    static List<SpecialEquipStruct> equips = PublicTools.loadTable<SpecialEquipStruct>("SpecialEquipData");

    public static SpecialEquipStruct getSpecialEquipData(int specialEquipID) {
        return equips.Find(e => e.specialEquipID == specialEquipID);
    }

    // 0 when the group has no such grade.
    public static int findSpecialEquipID(int groupID, int gradeID) {
        SpecialEquipStruct equip = equips.Find(e => e.groupID == groupID && e.gradeID == gradeID);
        return equip == null ? 0 : equip.specialEquipID;
    }
}
