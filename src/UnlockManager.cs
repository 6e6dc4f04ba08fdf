/*
 * Tracks which skins are unlocked, the daily play streak and the no-ads purchase, and stores each
 * through PlayerPrefsManager. Awake publishes the instance, fills the rule texts and loads the
 * unlocked skins and the no-ads flag. OnEnable loads the stored counters into GameManager, updates
 * the streak against the saved last-played date, reloads the played skins and runs the streak and
 * played-skin unlock checks. Start fills AchievedValue from those counters and shows a home-screen
 * indication if a check unlocked something. Skin state sits in static 18-entry arrays, with keys
 * formed from the array name plus the index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

public class UnlockManager : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance; IAPManager reaches UnlockNoAds through it.
    /// </summary>
    public static UnlockManager Instance;

    // skin unlocking logic start variables


    // 18 skins here
    // skin index to 0 are default unlocked ones, and all others need these bools
    public static bool[] UnlockedSkinList = new bool[18];
    //should match with SkinItem Unlock condition of same skin

    // unlock rules
    public static string[] UnlockRulesList = new string[18];

    // skin unlocking logic end variables


    // consecutive play logic start variables
    public DateTime CurrentDateTime;
    /// <summary>
    /// Loaded from the stored string in getLastDateTime, then replaced with CurrentDateTime by
    /// setCurrentDateTime once the streak has been worked out.
    /// </summary>
    public DateTime LastPlayedDateTime;

    /// <summary>
    /// Number of consecutive days played: it goes up by one on the next calendar day, stays the
    /// same on a same-day relaunch and resets to 0 after any gap.
    /// </summary>
    public int ConsecutiveDayCount = 0;


    /// <summary>
    /// Progress for each skin index, matching UnlockRulesList; AssignAchievedValue always puts 0 at
    /// indices 0, 7 and 15.
    /// </summary>
    public int[] AchievedValue = new int[18];

    //unlock logic requires values additionally to these

    //unlock logic 10 requires this
    public static bool[] PlayedSkinList = new bool[18];

    /// <summary>
    /// Recounted from PlayedSkinList on each getTotalPlayedSkinCount call, so it lies between 0 and
    /// 18.
    /// </summary>
    public int PlayedSkinCount = 0;

    public int[] MaxValue;

    // for 5 times logic value saved
    public static int GoalAtZeroCountValue = 0;

    // consecutive play logic variables
    // skin unlocking logic end


    // set when skin is unlocked and is true;
    public static bool isSkinUnlocked = false;


    // ad code start
    // storing last date
    public int LastPlayedYear;
    public int LastPlayedMonth;
    public int LastPlayedDay;
    /// <summary>
    /// Static no-ads state, set from PlayerPrefs in getNoAdsSetting or by UnlockNoAds after a
    /// purchase.
    /// </summary>
    public static bool isNoAdUnlocked = false;
    /// <summary>
    /// When ticked, Start unlocks and stores every skin.
    /// </summary>
    public bool testUnlock = false;


    //ad code end

    #region unity calls

    private void Awake()
    {

        Instance = this;

        // Skin 0 is marked unlocked before stored values load, and getUnlockSkinList never clears
        // index 0, so the default skin can't be locked.
        UnlockedSkinList[0] = true;//default one


        AssignUnlockRules();

        getUnlockSkinList();

        getNoAdsSetting();

    }



    private void OnEnable()
    {
        // The counters must be in GameManager before AssignAchievedValue reads them in Start.
        getTotalGameCount();
        getTotalGoalCount();

        getTotalPerfectCount();
        getHighestPerfectCount();

        getGoalAtZeroValue();

        getTotalTapCount();


        //logic for consecutive days play
        CurrentDateTime = System.DateTime.Now;
        // Order matters: the stored count and last date are read, the streak is compared against
        // now, and only then is now saved as the last date; saving first would make every launch
        // look like a same-day relaunch.
        getConsecutiveCount();
        getLastDateTime();
        CalculateForConsecutiveDays();
        setConsecutiveCount();
        setCurrentDateTime();
        //logic for consecutive days end


        getPlayedSkinList();


        // Only the streak and played-skin rules are checked here; each newly met rule sets
        // isSkinUnlocked and queues a notification.
        CheckForUnlock7();
        CheckForUnlock8();
        CheckForUnlock9();
        CheckForUnlock11();
        CheckForUnlock17();

    }

    private void Start()
    {


        // Reloads the unlock flags; a stored 1 sets a skin, and a stored 0 clears any index except
        // 0.
        getUnlockSkinList();



        // Runs in Start so the counters loaded in OnEnable are already in place.
        AssignAchievedValue();

        if (isSkinUnlocked)
        {
            // The flag is cleared as it is shown, so one batch of unlocks produces one indication.
            isSkinUnlocked = false;
            HomeScreenManager.instance.ShowUnlockedIndication();
        }

        if (testUnlock) UnlockAllSkins();

    }

    #endregion

    #region unlock skins
    public void getPlayedSkinList()
    {
        // Only keys that exist overwrite the static array; a missing key leaves the earlier value,
        // false by default.
        for (int i = 0; i < 18; i++)
        {
            if (PlayerPrefsManager.HasKey("PlayedSkinList" + i))
            {
                if (PlayerPrefsManager.GetInt("PlayedSkinList" + i) == 0)
                {
                    PlayedSkinList[i] = false;
                }
                else
                {
                    PlayedSkinList[i] = true;
                }
            }
        }
    }

    public void AssignUnlockRules()
    {
        UnlockRulesList[0] = "Already Unlocked";
        // The strings carry rich-text bold and colour tags; each rule's index must match its skin
        // index and its AchievedValue slot.
        UnlockRulesList[1] = "Score <B><color=#FFD344FF>100</color></B> points in one game";
        UnlockRulesList[2] = "Play <B><color=#FFD344FF>100</color></B> games";
        UnlockRulesList[3] = "Score <B><color=#FFD344FF>500</color></B> baskets";
        UnlockRulesList[4] = "Score <B><color=#FFD344FF>1000</color></B> baskets";
        UnlockRulesList[5] = "Chain <B><color=#FFD344FF>10</color></B> perfects";
        UnlockRulesList[6] = "Score <B><color=#FFD344FF>1000</color></B> perfects";
        UnlockRulesList[7] = "Come back tomorrow";
        UnlockRulesList[8] = "Play <B><color=#FFD344FF>3</color></B> consecutive days";
        UnlockRulesList[9] = "Play <B><color=#FFD344FF>7</color></B> consecutive days";
        UnlockRulesList[10] = "Score <B><color=#FFD344FF>5</color></B> times with the timer at 0";
        UnlockRulesList[11] = "Play with <B><color=#FFD344FF>10</color></B> different skins";
        UnlockRulesList[12] = "Chain <B><color=#FFD344FF>30</color></B> perfects";
        UnlockRulesList[13] = "Bounce the ball <B><color=#FFD344FF>20000</color></B> times manually";
        UnlockRulesList[14] = "Play <B><color=#FFD344FF>500</color></B> games";
        UnlockRulesList[15] = "The sky’s the limit";
        UnlockRulesList[16] = "Score <B><color=#FFD344FF>10000</color></B> baskets";
        UnlockRulesList[17] = "Everybody plays!";
    }

    public void AssignAchievedValue()
    {
        AchievedValue[0] = 0;
        AchievedValue[1] = HomeScreenManager.HighScore;
        AchievedValue[2] = GameManager.TotalGameCount;
        // Skins 3, 4 and 16 all measure the total goal count, against the 500, 1000 and 10000
        // targets in their rule texts.
        AchievedValue[3] = GameManager.TotalGoalCount;
        AchievedValue[4] = GameManager.TotalGoalCount;
        AchievedValue[5] = GameManager.HighestPerfectCount;
        AchievedValue[6] = GameManager.TotalPerfectCount;
        AchievedValue[7] = 0;
        AchievedValue[8] = ConsecutiveDayCount;
        AchievedValue[9] = ConsecutiveDayCount;
        AchievedValue[10] = GoalAtZeroCountValue;
        AchievedValue[11] = PlayedSkinCount;
        AchievedValue[12] = GameManager.HighestPerfectCount;
        AchievedValue[13] = GameManager.TotalTapCount;
        AchievedValue[14] = GameManager.TotalGameCount;
        AchievedValue[15] = 0;
        AchievedValue[16] = GameManager.TotalGoalCount;
        AchievedValue[17] = PlayedSkinCount;
    }

    public void getUnlockSkinList()
    {
        for (int i = 0; i < 18; i++)
        {
            if (PlayerPrefsManager.HasKey("UnlockedSkinList" + i))
            {
                if (PlayerPrefsManager.GetInt("UnlockedSkinList" + i) == 0)
                {
                    // A stored 0 for skin 0 is ignored so the default skin stays unlocked.
                    if (i != 0) UnlockedSkinList[i] = false;
                }
                else
                {
                    UnlockedSkinList[i] = true;
                }
            }
        }


    }


    //methods for responses

    public void getTotalGameCount()
    {
        // Without a stored key the GameManager counter keeps whatever value it already holds.
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.TOTAL_GAME_COUNT))
        {
            GameManager.TotalGameCount = PlayerPrefsManager.GetInt(PlayerPrefsManager.TOTAL_GAME_COUNT);
        }
    }

    public void getTotalGoalCount()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.TOTAL_GOAL_COUNT))
        {
            GameManager.TotalGoalCount = PlayerPrefsManager.GetInt(PlayerPrefsManager.TOTAL_GOAL_COUNT);
        }
    }


    public void getTotalPerfectCount()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.TOTAL_PERFECT_COUNT))
        {
            GameManager.TotalPerfectCount = PlayerPrefsManager.GetInt(PlayerPrefsManager.TOTAL_PERFECT_COUNT);
        }
    }


    public void getHighestPerfectCount()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.HIGHEST_PERFECT_COUNT))
        {
            GameManager.HighestPerfectCount = PlayerPrefsManager.GetInt(PlayerPrefsManager.HIGHEST_PERFECT_COUNT);
        }
    }




    public void getGoalAtZeroValue()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.GOAL_AT_ZERO_COUNT))
        {
            GoalAtZeroCountValue = PlayerPrefsManager.GetInt(PlayerPrefsManager.GOAL_AT_ZERO_COUNT);
        }
    }

    public void getLastDateTime()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.LAST_PLAYED_DATE))
        {
            // The string is parsed with the invariant culture, the same one used by
            // setCurrentDateTime's ToString, so a culture change between runs keeps it readable.
            LastPlayedDateTime = Convert.ToDateTime(PlayerPrefsManager.GetString(PlayerPrefsManager.LAST_PLAYED_DATE), CultureInfo.InvariantCulture);
            // Day, month and year are kept separately because CalculateForConsecutiveDays compares
            // them one part at a time.
            LastPlayedDay = LastPlayedDateTime.Day;
            LastPlayedMonth = LastPlayedDateTime.Month;
            LastPlayedYear = LastPlayedDateTime.Year;
        }
    }

    public void getConsecutiveCount()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.CONSECUTIVE_DAY_COUNT))
        {
            ConsecutiveDayCount = PlayerPrefsManager.GetInt(PlayerPrefsManager.CONSECUTIVE_DAY_COUNT);
            Debug.Log("ConsecutiveDayCount" + ConsecutiveDayCount);
        }
    }


    public void getTotalTapCount()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.TOTAL_TAP_COUNT))
        {
            GameManager.TotalTapCount = PlayerPrefsManager.GetInt(PlayerPrefsManager.TOTAL_TAP_COUNT);
        }
    }




    //methods for setting
    public void setConsecutiveCount()
    {
        PlayerPrefsManager.SetInt(PlayerPrefsManager.CONSECUTIVE_DAY_COUNT, ConsecutiveDayCount);
    }

    public void setCurrentDateTime()
    {
        LastPlayedDateTime = CurrentDateTime;
        PlayerPrefsManager.SetString(PlayerPrefsManager.LAST_PLAYED_DATE, LastPlayedDateTime.ToString(CultureInfo.InvariantCulture));
    }

    public void CalculateForConsecutiveDays()
    {

        // With no stored date the count is left as loaded, so a new player starts at 0 and reaches
        // 1 on the next calendar day.
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.LAST_PLAYED_DATE))
        {


            // if year same
            if (CurrentDateTime.Year == LastPlayedYear)
            {
                // if month same
                if (CurrentDateTime.Month == LastPlayedMonth)
                {
                    // if day +1
                    if (((CurrentDateTime.Day) - (LastPlayedDay)) == 1)
                    {
                        //increament
                        ConsecutiveDayCount++;
                    }
                    else if ((CurrentDateTime.Day) == (LastPlayedDateTime.Day))
                    {
                        //skipped
                    }
                    //Non consecutive day
                    else
                    {
                        // Any other day in the same month resets the streak; for example, last
                        // played on the 5th and now the 7th gives a difference of 2, so the count
                        // becomes 0.
                        ConsecutiveDayCount = 0;
                    }
                }

                // month differant
                else
                {
                    //if month + 1
                    if (CurrentDateTime.Day == 1 && ((CurrentDateTime.Month) - (LastPlayedMonth)) == 1)
                    {
                        //if previous month 31 for 31days month
                        if (LastPlayedMonth == 1 || LastPlayedMonth == 3 || LastPlayedMonth == 5 || LastPlayedMonth == 7 || LastPlayedMonth == 8 || LastPlayedMonth == 10 || LastPlayedMonth == 12)
                        {
                            // Example: last played on 31 March and now 1 April gives a month
                            // difference of 1, today is the 1st, and March has 31 days, so the
                            // count goes up.
                            if (LastPlayedDay == 31)
                            {
                                //increament
                                ConsecutiveDayCount++;
                            }
                            //Non consecutive day
                            else
                            {
                                ConsecutiveDayCount = 0;
                            }
                        }
                        //if previous month Feb
                        else if (LastPlayedMonth == 2)
                        {
                            //if leap year
                            if (DateTime.IsLeapYear(CurrentDateTime.Year))
                            {
                                // The leap-year test uses the current year, which equals the
                                // last-played year on this branch; 29 February to 1 March counts
                                // only in a leap year, and 28 February to 1 March only in other
                                // years.
                                if (LastPlayedDay == 29)
                                {
                                    //increament
                                    ConsecutiveDayCount++;
                                }
                                //Non consecutive day
                                else
                                {
                                    ConsecutiveDayCount = 0;
                                }
                            }
                            //if not leap year
                            else
                            {
                                //logic
                                if (LastPlayedDay == 28)
                                {
                                    //increament
                                    ConsecutiveDayCount++;
                                }
                                //Non consecutive day
                                else
                                {
                                    ConsecutiveDayCount = 0;
                                }
                            }
                        }
                        //if previous month 30 for 30 days month,  eg. july
                        else
                        {
                            //logic
                            if (LastPlayedDay == 30)
                            {
                                //increament
                                ConsecutiveDayCount++;
                            }
                            //Non consecutive day
                            else
                            {
                                // Only April, June, September and November reach this branch,
                                // since the checks above took every other month.
                                ConsecutiveDayCount = 0;
                            }
                        }
                    }
                    //Non consecutive day
                    else
                    {
                        // Reached when today is not the 1st or more than one month has passed.
                        ConsecutiveDayCount = 0;
                    }
                }
            }

            //years loop eg. 2018 to 2019
            else if (((CurrentDateTime.Year) - (LastPlayedYear)) == 1 && (CurrentDateTime.Month == 1) && (LastPlayedMonth == 12) && (CurrentDateTime.Day == 1) && (LastPlayedDay == 31))
            {
                //increament
                ConsecutiveDayCount++;
            }

            //non consecutive dates
            else
            {
                // Any year change other than 31 December to 1 January of the following year,
                // including a clock set back to an earlier year, resets the streak.
                ConsecutiveDayCount = 0;
            }
        }
    }

    // time changes not taken care of
    public void CheckForUnlock7()
    {
        if (!UnlockedSkinList[7])
        {
            // The count is 1 on the first consecutive day after a recorded play, either the first
            // ever play or a play after a reset.
            if (ConsecutiveDayCount == 1)
            {
                UnlockedSkinList[7] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 7, 1);
                Debug.Log("Skin 7 Unlocked");
                isSkinUnlocked = true;
                // The coroutine is started by its name, so this string must match the method name
                // exactly.
                StartCoroutine("ShowUnlockNotificationWithDelay", 7);
            }
        }
    }

    public void CheckForUnlock8()
    {
        if (!UnlockedSkinList[8])
        {
            // An equality test catches the rule because the count rises by at most one per enable,
            // so it passes through 3 on the way up.
            if (ConsecutiveDayCount == 3)
            {
                UnlockedSkinList[8] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 8, 1);
                Debug.Log("Skin 8 Unlocked");
                isSkinUnlocked = true;
                StartCoroutine("ShowUnlockNotificationWithDelay", 8);
            }
        }
    }

    // time changes not taken care of
    public void CheckForUnlock9()
    {
        if (!UnlockedSkinList[9])
        {
            if (ConsecutiveDayCount == 7)
            {
                UnlockedSkinList[9] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 9, 1);
                Debug.Log("Skin 9 Unlocked");
                isSkinUnlocked = true;
                StartCoroutine("ShowUnlockNotificationWithDelay", 9);
            }
        }
    }


    public void CheckForUnlock11()
    {
        if (!UnlockedSkinList[11])
        {
            // Requires at least 10 played skins; getTotalPlayedSkinCount also updates
            // PlayedSkinCount as a side effect.
            if (getTotalPlayedSkinCount() >= 10)
            {
                UnlockedSkinList[11] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 11, 1);
                Debug.Log("Skin 11 Unlocked");
                isSkinUnlocked = true;
                StartCoroutine("ShowUnlockNotificationWithDelay", 11);
            }
        }
    }

    public void CheckForUnlock17()
    {
        if (!UnlockedSkinList[17])
        {
            // Needs 17 of the 18 played-skin flags to be set.
            if (getTotalPlayedSkinCount() >= 17)
            {
                UnlockedSkinList[17] = true;
                PlayerPrefsManager.SetInt("UnlockedSkinList" + 17, 1);
                Debug.Log("Skin 17 Unlocked");
                isSkinUnlocked = true;
                StartCoroutine("ShowUnlockNotificationWithDelay", 17);
            }
        }
    }

    public int getTotalPlayedSkinCount()
    {
        // The count is reset before counting, so repeated calls don't pile up; flags set at 0, 2
        // and 5 give 3.
        PlayedSkinCount = 0;
        for (int i = 0; i < PlayedSkinList.Length; i++)
        {
            if (PlayedSkinList[i])
            {
                PlayedSkinCount += 1;
            }
        }

        return PlayedSkinCount;
    }


    public IEnumerator ShowUnlockNotificationWithDelay(int Index)
    {
        yield return new WaitForSeconds(0.2f);
        NotificationManager.Instance.ShowUnlockNotification(Index);
        yield return null;
    }


    // testing
    public void UnlockAllSkins()
    {

        // Writes every index, including 0, to PlayerPrefs as unlocked.
        for (int i = 0; i < UnlockedSkinList.Length; i++)
        {
            UnlockedSkinList[i] = true;
            PlayerPrefsManager.SetInt("UnlockedSkinList" + i, 1);
        }

    }

    #endregion

    #region unlock no ads

    public void getNoAdsSetting()
    {
        if (PlayerPrefsManager.HasKey(PlayerPrefsManager.IS_NO_ADS_UNLOCKED))
        {
            if (PlayerPrefsManager.GetInt(PlayerPrefsManager.IS_NO_ADS_UNLOCKED) == 1)
            {
                isNoAdUnlocked = true;


                // If Awake runs before the home screen exists, the button is turned off 0.3 s
                // later through a call made by name with Invoke.
                if (HomeScreenManager.instance != null)//called only alive
                {
                    HomeScreenManager.instance.NoAdsButton.GetComponent<UnityEngine.UI.Button>().interactable = false;

                }
                else//called at start
                {
                    Invoke("DisableNoAdsButton", 0.3f);
                }

            }
            else
            {
                isNoAdUnlocked = false;
            }
            Debug.Log("isNoAdUnlocked " + isNoAdUnlocked);
        }
    }

    public void DisableNoAdsButton()
    {
        HomeScreenManager.instance.NoAdsButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
    }

    public void UnlockNoAds()
    {
        Debug.Log("UnlockNoAds Success");
        isNoAdUnlocked = true;

        AdManager.Instance.HideBannerAd();

        // Storing 1 lets getNoAdsSetting restore the no-ads state on the next launch.
        PlayerPrefsManager.SetInt(PlayerPrefsManager.IS_NO_ADS_UNLOCKED, 1);

        HomeScreenManager.instance.NoAdsButton.GetComponent<UnityEngine.UI.Button>().interactable = false;

        Debug.Log("No Ads Purchased");
    }

    #endregion


    #region unlock skin on purchase

    public void UnlockSkinOnPurchase(int index)
    {
        Debug.Log("Success");

        int i = index;
        // index is used directly as an array index, so it must be 0 to 17 or the access throws.
        UnlockedSkinList[i] = true;
        PlayerPrefsManager.SetInt("UnlockedSkinList" + i, 1);

        // While the skin screen is open, its own unlock list, unlocked count and item are updated
        // as well, and the rules pop-up is closed.
        if (SkinManager.instance != null)
        {
            SkinManager.instance.UnlockedSkinList[i] = true;
            SkinManager.instance.CalculatedTotalUnlockedCount();
            SkinManager.instance.SkinItem[i].IsUnlocked = true;
            SkinManager.instance.HideUnlockRulesPopUp();
        }

        Debug.Log("Skin Unlocked " + i + " purchased");

    }

    public void UnlockOnRestore(Product RestoredProduct)
    {
        // Restores only when no SkinManager exists; an id carrying the skin prefix is compared
        // with that prefix plus each index from 0 to 17, so a trailing 5 unlocks skin 5.
        if (SkinManager.instance == null && RestoredProduct.definition.id.Contains("com.norveria.unlockskin"))
        {
            for (int i = 0; i < 18; i++)
            {
                if (RestoredProduct.definition.id.Equals("com.norveria.unlockskin" + i))
                {
                    UnlockedSkinList[i] = true;
                    PlayerPrefsManager.SetInt("UnlockedSkinList" + i, 1);
                }
            }


        }

    }


    #endregion

    #region Unity IAP Testing
    public void Success()
    {
        Debug.Log("Success");
    }








    #endregion





}
