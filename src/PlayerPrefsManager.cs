/*
 * Holds the PlayerPrefs key names in one place and wraps PlayerPrefs in static pass-through
 * helpers, so every script reads and writes saved data under the same strings.
 */
using UnityEngine;

public class PlayerPrefsManager: MonoBehaviour {

    public static string SELECTED_SKIN = "SelectedSkin";
    public static string HIGHSCORE = "HighScore";

    public static string TOTAL_GOAL_COUNT = "TotalGoalCount";
    public static string TOTAL_TAP_COUNT = "TotalTapCount";

    public static string TOTAL_PERFECT_COUNT = "TotalPerfectCount";
    public static string HIGHEST_PERFECT_COUNT = "HighestPerfectCount";

    public static string VIBRATE = "Vibrate";

    public static string TOTAL_GAME_COUNT = "TotalGameCount";
    public static string LAST_PLAYED_DATE = "LastPlayedDate";
    public static string CONSECUTIVE_DAY_COUNT = "ConsecutiveDayCount";

    public static string GOAL_AT_ZERO_COUNT = "GoalAtZeroCount";

    public static string IS_SOUND = "IsSound";
    public static string IS_NO_ADS_UNLOCKED = "isNoAdUnlocked";

    private void Awake () {
        
}

    void OnEnable () {

    }

	void Start () {
		
	}

    public static void SetInt(string Key, int IntValue) {
        PlayerPrefs.SetInt(Key, IntValue);
    }

    public static void SetString (string Key, string StrValue) {
        PlayerPrefs.SetString(Key, StrValue);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, which is why callers check HasKey when 0 has
    /// to be told apart from an absent value.
    /// </summary>
    public static int GetInt (string Key) {
        return PlayerPrefs.GetInt(Key);
    }

    public static string GetString (string Key) {
        return PlayerPrefs.GetString(Key);
    }

    public static bool HasKey (string Key) {
        if (PlayerPrefs.HasKey(Key)) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// PlayerPrefs.Save flushes pending writes to disk; calling the setters alone does not force
    /// this.
    /// </summary>
    public static void SavePlayerPrefs () {
        PlayerPrefs.Save();
        Debug.Log("Player Prefs Saved");
    }
}
