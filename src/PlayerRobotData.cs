using UnityEngine;
using System.Collections.Generic;

// The player's robot of a group: its grade (the PlayerData row playerID) and whether it is bought.
public class PlayerRobotStruct {
    public int groupID;
    public int playerID;
    public int gradeID;
    public WeaponBuyState buyState;
}

public static class PlayerRobotData {
    static List<PlayerRobotStruct> robots = new List<PlayerRobotStruct>();

    // One robot a group of the table, from the saved state; a new player owns group 1.
    public static void loadData() {
        robots = new List<PlayerRobotStruct>();
        for (int group = 1; PlayerData.findPlayerID(group, 1) != 0; group++) {
            string[] v = PlayerPrefs.GetString("PlayerRobot" + group, "1," + (group == 1 ? 1 : 0)).Split(',');
            PlayerRobotStruct robot = new PlayerRobotStruct();
            robot.groupID = group;
            robot.gradeID = int.Parse(v[0]);
            robot.buyState = (WeaponBuyState)int.Parse(v[1]);
            robot.playerID = PlayerData.findPlayerID(group, robot.gradeID);
            robots.Add(robot);
        }
    }

    // null when there is no such group.
    public static PlayerRobotStruct getPlayerRobotData(int groupID) {
        return robots.Find(r => r.groupID == groupID);
    }

    public static void setBuyState(PlayerRobotStruct robot) {
        robot.buyState = WeaponBuyState.IsBuy;
        save(robot);
    }

    public static void upgradeRobot(PlayerRobotStruct robot) {
        robot.gradeID++;
        robot.playerID = PlayerData.findPlayerID(robot.groupID, robot.gradeID);
        save(robot);
    }

    static void save(PlayerRobotStruct r) {
        PlayerPrefs.SetString("PlayerRobot" + r.groupID, r.gradeID + "," + (int)r.buyState);
        PlayerPrefs.Save();
    }
}
