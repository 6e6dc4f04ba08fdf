/*
 * Plays the skin unlock rules, the daily streak and the store through Player, checking both the
 * live unlock state and the saved prefs. Prefs are seeded one step below a threshold, so that a
 * single action in the game, or the daily check on Home, decides the unlock. Purchases are steered
 * by setting Store.Paid or adding to Store.Owned after Start.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class UnlockTests
{
    static GameManager Game => GameManager.instance;

    [Fact]
    public void UnlocksNotifyWithTheScenesSkinAndShowOnTheNextHomeVisit()
    {
        // With a streak of 2 ending yesterday, opening Home makes it 3 and unlocks skin 8, shown
        // with Home's sprite. Starting a game brings the game count from 99 to 100 and unlocks
        // skin 2, shown with the game scene's sprite.
        Player player = new Player("TotalGameCount=99", "ConsecutiveDayCount=2", "LastPlayedDate=" + Player.Day(-1)).Start();
        string home = player.Do("wait 2");
        Assert.Contains("Skin 8 Unlocked", home);
        Assert.Contains("sound: Notification", home);
        Assert.Same(HomeScreenManager.instance.SkinSprite[8], NotificationManager.Instance.SkinImage.sprite);
        Assert.Contains("UnlockIndication", player.Show());

        string play = player.Do("click Skins", "click SkinOK", "click TapBall", "wait 0.5");
        Assert.Contains("Skin 2 Unlocked", play);
        Assert.Contains("sound: Notification", play);
        Assert.Same(Game.Skin[2], NotificationManager.Instance.SkinImage.sprite);
        Assert.Equal(8, NotificationManager.Instance.transform.position.y, 1);

        player.Do("key Escape", "wait 0.1");
        Assert.Contains("UnlockIndication", player.Show());
        // AchievedValue keeps the progress that reached each threshold.
        Assert.Equal(100, UnlockManager.Instance.AchievedValue[2]);
        Assert.Equal(3, UnlockManager.Instance.AchievedValue[8]);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedSkinList2"));
    }

    [Theory]
    [InlineData(1, 99, false)]
    [InlineData(1, 100, true)]
    [InlineData(2, 99, false)]
    [InlineData(2, 100, true)]
    [InlineData(3, 499, false)]
    [InlineData(3, 500, true)]
    [InlineData(4, 999, false)]
    [InlineData(4, 1000, true)]
    [InlineData(5, 9, false)]
    [InlineData(5, 10, true)]
    [InlineData(6, 999, false)]
    [InlineData(6, 1000, true)]
    [InlineData(7, 0, false)]
    [InlineData(7, 1, true)]
    [InlineData(8, 2, false)]
    [InlineData(8, 3, true)]
    [InlineData(9, 6, false)]
    [InlineData(9, 7, true)]
    [InlineData(10, 4, false)]
    [InlineData(10, 5, true)]
    [InlineData(11, 9, false)]
    [InlineData(11, 10, true)]
    [InlineData(11, 11, true)]
    [InlineData(12, 29, false)]
    [InlineData(12, 30, true)]
    [InlineData(13, 19999, false)]
    [InlineData(13, 20000, true)]
    [InlineData(14, 499, false)]
    [InlineData(14, 500, true)]
    [InlineData(15, 6, false)]
    [InlineData(15, 7, true)]
    [InlineData(16, 9999, false)]
    [InlineData(16, 10000, true)]
    [InlineData(17, 16, false)]
    [InlineData(17, 17, true)]
    [InlineData(17, 18, true)]
    public void EachSkinUnlocksWhenItsRuleReachesItsThreshold(int skin, int value, bool unlocked)
    {
        // Prefs hold one less than the value, so one more game, goal, perfect or tap, or one more
        // day, brings the count to value. For example, skin 3 at 500 starts from
        // TotalGoalCount=499 and unlocks after one goal, while at 499 it stays locked.
        string before = (value - 1).ToString();
        string[] prefs = skin switch
        {
            2 or 14 => new[] { "TotalGameCount=" + before },
            3 or 4 or 16 => new[] { "TotalGoalCount=" + before },
            6 => new[] { "TotalPerfectCount=" + before },
            7 or 8 or 9 => new[] { "ConsecutiveDayCount=" + before, "LastPlayedDate=" + Player.Day(-1) },
            11 or 17 => Enumerable.Range(0, value).Select(i => "PlayedSkinList" + i + "=1").ToArray(),
            13 => new[] { "TotalTapCount=" + before },
            _ => new string[0]
        };
        Player player = new Player(prefs).Start().Home();
        // Streak skins and played-skin skins are decided on Home alone, with no game.
        if (skin != 7 && skin != 8 && skin != 9 && skin != 11 && skin != 17)
        {
            player.Do("click TapBall", "wait 1");
            Game.CurrentGoalPiller = Game.CurrentPiller;
            switch (skin)
            {
                case 1:
                    Game.GoalScore = value - 1;
                    player.Do("wait 1");
                    break;
                case 5:
                case 12:
                    Game.PerfectCount = value - 1;
                    break;
                case 10:
                    // GoalAtZeroCount is static and is set one below its threshold. One jump and a
                    // long wait come before the final action below.
                    GameManager.GoalAtZeroCount = value - 1;
                    player.Do("enter up", "wait 0.3", "enter down", "wait 5.1");
                    break;
                case 15:
                    // A kinematic body is not moved by physics, so the ball stays at height value
                    // when the tap reads it: 7 unlocks skin 15 and 6 does not.
                    Game.BallObj.GetComponent<Rigidbody>().isKinematic = true;
                    Game.BallObj.transform.position = new Vector3(0, value, 0);
                    break;
            }
            // Perfect-based skins use a press with no wait between, tap-based skins use a tap, and
            // all others use a press held for 0.3 seconds.
            string[] action = skin switch
            {
                5 or 6 or 12 => new[] { "enter up", "enter down" },
                13 or 15 => new[] { "tap" },
                _ => new[] { "enter up", "wait 0.3", "enter down" }
            };
            player.Do(action);
        }

        Assert.Equal(unlocked, UnlockManager.UnlockedSkinList[skin]);
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedSkinList" + skin) == 1);
    }

    [Fact]
    public void PlayingTheNextDayCountsTheStreakAndAGapResetsIt()
    {
        // With no saved count, playing the day after the last date gives a streak of 1, which
        // unlocks skin 7.
        Player player = new Player("LastPlayedDate=" + Player.Day(-1)).Start().Home();
        Assert.Equal(1, UnlockManager.Instance.ConsecutiveDayCount);
        Assert.True(UnlockManager.UnlockedSkinList[7]);

        player.Do("quit");
        // The prefs are rewritten between runs: a streak of 5 with the last play two days ago must
        // reset to 0.
        System.IO.File.WriteAllLines(player.PrefsFile, new[] { "ConsecutiveDayCount=5", "LastPlayedDate=" + Player.Day(-2) });
        player.Start().Home().Do("quit");
        Assert.Equal("0", player.Pref("ConsecutiveDayCount"));
    }

    [Fact]
    public void TheStreakKeepsTodaysDateWhenTheDevicesCultureChangesBetweenRuns()
    {
        Player player = new Player("ConsecutiveDayCount=2", "LastPlayedDate=" + Player.Day(-1)).Start();
        // Home saves today's date under en-US, and the next run reads it under th-TH, whose
        // default calendar differs. The streak must stay 3 for the same day instead of resetting.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        player.Home().Restart();
        CultureInfo.CurrentCulture = new CultureInfo("th-TH");
        player.Home();
        Assert.Equal(3, UnlockManager.Instance.ConsecutiveDayCount);
    }

    [Fact]
    public void PaidNoAdsRemovesAdsDisablesTheButtonAndGivesTheSecondChanceWithoutAnAd()
    {
        Player player = new Player().Start().Home();
        // Store.Paid makes the store report the purchase as successful.
        Store.Paid = true;

        string bought = player.Do("click NoAds");
        Assert.Contains("Successfully purchased NoAds", bought);
        Assert.Contains("ad: banner hidden", bought);
        Assert.Contains("NoAds: sprite NoAds, button not interactable", player.Show());

        // After losing, the second chance runs without an ad and the game goes on.
        string game = player.Do("click TapBall", "wait 1", "enter up", "enter down", "wait 8.9", "click SecondChance", "wait 1");
        Assert.DoesNotContain("ad:", game);
        Assert.True(Game.isGameOn);

        // After a restart, the no-ads state and the disabled button are read back from the saved
        // prefs.
        string again = player.Restart().Do("wait 2", "key Escape", "show");
        Assert.DoesNotContain("ad:", again);
        Assert.Contains("NoAds: sprite NoAds, button not interactable", again);
    }

    [Theory]
    [InlineData("NoAds")]
    [InlineData("Unlock3")]
    public void UnpaidPurchaseChangesNothing(string button)
    {
        Player player = new Player().Start().Home();
        player.Do("click Skins", "click Skin3");

        // A failed purchase keeps both buttons active and the total at 1/18, and after quitting
        // neither key is written.
        string failed = player.Do("click " + button, "wait 0.5", "show");

        Assert.Contains("store: purchase", failed);
        Assert.Contains("failed", failed);
        Assert.Contains("NoAds: sprite NoAds, button", failed);
        Assert.Contains("Unlock3: sprite Unlock3, button", failed);
        Assert.Contains("TotalUnlocked: 1/18", failed);
        player.Do("quit");
        Assert.Null(player.Pref("isNoAdUnlocked"));
        Assert.Null(player.Pref("UnlockedSkinList3"));
    }

    [Fact]
    public void PaidSkinUnlocksInTheOpenPanelAndARestoreUnlocksOwnedSkins()
    {
        Player player = new Player().Start().Home();
        Store.Paid = true;

        // Buying a skin with the panel open unlocks it at once, raises the total to 2/18 and hides
        // its rule.
        string bought = player.Do("click Skins", "click Skin3", "wait 0.3", "click Unlock3", "wait 0.3", "show");
        Assert.Contains("Skin3: sprite Skin3, button", bought);
        Assert.Contains("TotalUnlocked: 2/18", bought);
        Assert.DoesNotContain("UnlockRule", bought);

        player.Restart();
        // The owned product is added after Start but before Home's wait, during which the store
        // restores it and unlocks skin 5.
        Store.Owned.Add("com.norveria.unlockskin5");
        Assert.Contains("store: restored com.norveria.unlockskin5", player.Do("wait 2"));
        Assert.True(UnlockManager.UnlockedSkinList[5]);
        Assert.Contains("TotalUnlocked: 3/18", player.Do("click Skins", "show"));
        player.Do("quit");
        Assert.Equal("1", player.Pref("UnlockedSkinList3"));
        Assert.Equal("1", player.Pref("UnlockedSkinList5"));
    }
}
