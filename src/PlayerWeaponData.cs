/*
 * Keeps the player's weapons, one for each weapon nature of the WeaponData table, and mirrors them
 * in PlayerPrefs. loadData fills the shared list and must run before any getter. It walks natures
 * from 1 until one has no grade-1 row. Each nature's state is saved under "PlayerWeapon" plus its
 * nature as "grade,buyState". Buying or upgrading changes the shared object in place and saves it
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;

// The player's weapon of a nature: its grade (the WeaponData row weaponID) and whether it is bought.
public class PlayerWeapon {
    public int weaponID;
    public int weaponNatureID;
    public WeaponGrade weaponGrade;
    public int weaponBuyState;      // WeaponBuyState
    public WeaponEmitterType weaponEmiiterType;
    public int weaponEquipmentID;   // its model: WeaponStruct.groupID
}

public static class PlayerWeaponData {
    static List<PlayerWeapon> weapons = new List<PlayerWeapon>();

    // One weapon a nature of the table, from the saved state; a new player owns the first gun and the first missile.
    public static void loadData() {
        weapons = new List<PlayerWeapon>();
        for (int nature = 1; WeaponData.getWeaponID(nature, 1) != 0; nature++) {
            WeaponEmitterType type = (WeaponEmitterType)WeaponData.getWeaponData(WeaponData.getWeaponID(nature, 1)).weaponType;
            // With nothing saved, a nature is owned only if it is the first of its type and not a
            // laser. For example, natures gun, gun, missile start as owned, not owned, owned.
            bool owned = type != WeaponEmitterType.LaserEmitter && !weapons.Exists(w => w.weaponEmiiterType == type);
            // The default is grade 1, so a new player starts every weapon at grade D.
            string[] v = PlayerPrefs.GetString("PlayerWeapon" + nature, "1," + (owned ? 1 : 0)).Split(',');
            PlayerWeapon weapon = new PlayerWeapon();
            weapon.weaponNatureID = nature;
            weapon.weaponGrade = (WeaponGrade)int.Parse(v[0]);
            weapon.weaponBuyState = int.Parse(v[1]);
            weapon.weaponEmiiterType = type;
            weapon.weaponID = WeaponData.getWeaponID(nature, (int)weapon.weaponGrade);
            weapon.weaponEquipmentID = WeaponData.getWeaponData(weapon.weaponID).groupID;
            weapons.Add(weapon);
        }
    }

    public static List<PlayerWeapon> getPlayerGunData() {
        // FindAll builds a new list, but its items are the shared objects, so a change made to one
        // is seen here too.
        return weapons.FindAll(w => w.weaponEmiiterType == WeaponEmitterType.GunEmitter);
    }

    public static List<PlayerWeapon> getPlayerLaserData() {
        return weapons.FindAll(w => w.weaponEmiiterType == WeaponEmitterType.LaserEmitter);
    }

    public static List<PlayerWeapon> getPlayerMissileData() {
        return weapons.FindAll(w => w.weaponEmiiterType == WeaponEmitterType.MissileEmitter);
    }

    // By weaponNatureID; null when there is no such nature.
    public static PlayerWeapon getPlayerWeaponData(int weaponNatureID) {
        return weapons.Find(w => w.weaponNatureID == weaponNatureID);
    }

    public static void setBuyWeapon(PlayerWeapon weapon) {
        weapon.weaponBuyState = (int)WeaponBuyState.IsBuy;
        save(weapon);
    }

    public static void upgradeWeapon(PlayerWeapon weapon) {
        weapon.weaponGrade++;
        weapon.weaponID = WeaponData.getWeaponID(weapon.weaponNatureID, (int)weapon.weaponGrade);
        save(weapon);
    }

    static void save(PlayerWeapon w) {
        // This must keep the "grade,buyState" order that loadData parses.
        PlayerPrefs.SetString("PlayerWeapon" + w.weaponNatureID, (int)w.weaponGrade + "," + w.weaponBuyState);
        PlayerPrefs.Save();
    }
}
