using UnityEngine;
using UnityEngine.UI;

public class Constants {


    /// <summary>
    /// TOTALLEVELS is the last level: GameOver unlocks and selects no level beyond it.
    /// </summary>
    public static int TOTALLEVELS = 10, TOTALCARS = 6;

    /// <summary>
    /// Coins for a completed rewarded video, the same as the starting balance.
    /// </summary>
    public static int REWARDCOINS = 500;

    /// <summary>
    /// These strings are PlayerPrefs keys; renaming one loses the value already saved under it.
    /// </summary>
    public static string LEVELID = "LEVELID", UNLOCKEDLEVELID = "UNLOCKEDLEVELID";
    public static string PLAYERCARID = "PLAYERCARID";

    public static string STEERING = "STEERING", BUTTONS = "BUTTONS", CONTROLS = "CONTROLS";

    public static string GAMESTATUS = "GAMESTATUS", FAILED = "FAILED", PASSED = "PASSED", BUYCAR = "BUYCAR", COINS = "COINS";

    public static string POSITION = "POSITION", TIMETAKEN = "TIMETAKEN", EARNEDCOINS = "EARNEDCOINS";


    /// <summary>
    /// Cars 1 to 9 have a price; any other value, including 0, negatives and 10 or more, costs 0.
    /// </summary>
    public static int getPrice(int value) {
        switch (value) {
            case 1:
                return 500;
            case 2:
                return 1550;
            case 3:
                return 5700;
            case 4:
                return 7500;
            case 5:
                return 9020;
            case 6:
                return 1030;
            case 7:
                return 7000;
            case 8:
                return 9000;
            case 9:
                return 8000;
            default:
                return 0;
        }
    }
}
