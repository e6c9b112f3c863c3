using System.Collections.Generic;

// A row of Resources/WeaponData.txt: a weapon of one nature at one grade.
public class WeaponStruct {
    public int weaponID;
    public int weaponNatureID;
    public WeaponGrade weaponGrade;
    public int weaponType;          // WeaponTypeID
    public int groupID;             // its place among the weapons of its type, 1..; also its model
    public int buyMoneyType;        // MoneyType: the price to buy (grade D) or to reach this grade
    public int price;
    public int unlockGrade;
    public float damage;            // a shot's damage (a laser: a tick's)
    public float fireInterval;      // seconds between shots
    public int magazineNum;         // shots before a reload
    public float reloadTime;        // seconds
    public float attackRange;
    public string weaponDescription;
}

public static class WeaponData {
    static List<WeaponStruct> weapons = PublicTools.loadTable<WeaponStruct>("WeaponData");

    public static WeaponStruct getWeaponData(int weaponID) {
        return weapons.Find(w => w.weaponID == weaponID);
    }

    // 0 when the nature has no such grade.
    public static int getWeaponID(int weaponNatureID, int weaponGrade) {
        WeaponStruct weapon = weapons.Find(w => w.weaponNatureID == weaponNatureID && (int)w.weaponGrade == weaponGrade);
        return weapon == null ? 0 : weapon.weaponID;
    }
}
