using System.Collections.Generic;

// A row of Resources/PlayerData.txt: a robot of one group at one grade.
public class PlayerStruct {
    public int playerID;
    public int groupID;
    public int gradeID;
    public float bloodNum;
    public float shieldNum;
    public float shieldBackSpeed;   // shield regained a second
    public float walkSpeed;
    public bool isJumpRobot;        // flies; the others move fast
    public int unLockGrade;
    public int moneyType;           // MoneyType: the price to buy (grade 1) or to reach this grade
    public int priceNum;
    public string playerDecribe;    // "name|description"
}

public static class PlayerData {
    static List<PlayerStruct> robots = PublicTools.loadTable<PlayerStruct>("PlayerData");

    public static PlayerStruct getPlayerData(int playerID) {
        return robots.Find(r => r.playerID == playerID);
    }

    // 0 when the group has no such grade.
    public static int findPlayerID(int groupID, int gradeID) {
        PlayerStruct robot = robots.Find(r => r.groupID == groupID && r.gradeID == gradeID);
        return robot == null ? 0 : robot.playerID;
    }
}
