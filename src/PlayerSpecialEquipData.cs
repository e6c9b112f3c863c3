using UnityEngine;
using System.Collections.Generic;

// The player's special gear of a group: its grade (the SpecialEquipData row specialEquipID) and whether it is bought.
public class PlayerSpecialEquipStruct {
    public int groupID;
    public int specialEquipID;
    public int gradeID;
    public int buyState;            // 1 bought
}

public static class PlayerSpecialEquipData {
    static List<PlayerSpecialEquipStruct> equips = new List<PlayerSpecialEquipStruct>();

    // One gear a group of the table, from the saved state; a new player owns group 1.
    public static void loadData() {
        equips = new List<PlayerSpecialEquipStruct>();
        for (int group = 1; SpecialEquipData.findSpecialEquipID(group, 1) != 0; group++) {
            string[] v = PlayerPrefs.GetString("PlayerSpecialEquip" + group, "1," + (group == 1 ? 1 : 0)).Split(',');
            PlayerSpecialEquipStruct equip = new PlayerSpecialEquipStruct();
            equip.groupID = group;
            equip.gradeID = int.Parse(v[0]);
            equip.buyState = int.Parse(v[1]);
            equip.specialEquipID = SpecialEquipData.findSpecialEquipID(group, equip.gradeID);
            equips.Add(equip);
        }
    }

    // The gear of every group, in group order.
    public static List<PlayerSpecialEquipStruct> getPlayerSpecialEquip() {
        return equips;
    }

    public static void setBuySpecialEquip(PlayerSpecialEquipStruct equip) {
        equip.buyState = 1;
        save(equip);
    }

    public static void upgradeSpecialEquip(PlayerSpecialEquipStruct equip) {
        equip.gradeID++;
        equip.specialEquipID = SpecialEquipData.findSpecialEquipID(equip.groupID, equip.gradeID);
        save(equip);
    }

    static void save(PlayerSpecialEquipStruct e) {
        PlayerPrefs.SetString("PlayerSpecialEquip" + e.groupID, e.gradeID + "," + e.buyState);
        PlayerPrefs.Save();
    }
}
