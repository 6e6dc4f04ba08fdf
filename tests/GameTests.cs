/*
 * Drives the game scene through a scripted Player and checks GameManager's state together with the
 * text printed along the way. Each test builds a Player, sometimes seeded with key=value
 * preference lines, then calls Start and Game, then feeds commands such as tap, wait, enter, hit
 * and click. The string Do returns is searched for printed lines such as sound:, vibrate, ad and
 * scene messages. Game reads the shared GameManager.instance, so each assertion concerns the game
 * the current test started.
 */
using System.Reflection;
using Ads;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Evaluated on every access rather than cached, so it always yields the instance current at
    /// that moment.
    /// </summary>
    static GameManager Game => GameManager.instance;

    [Fact]
    public void PlayStartLaunchesTheBallAndTapsSendItTowardTheHoop()
    {
        Player player = new Player("TotalGameCount=4").Start().Game();
        Assert.Equal(5, PlayerPrefs.GetInt("TotalGameCount"));
        // Starting play scales the stub's default gravity of -9.81 by 3.5, giving -34.335, which
        // is compared to three decimal places.
        Assert.Equal(-9.81f * 3.5f, Physics.gravity.y, 3);
        // The first hoop is the second right-side pillar, and it stands at x = 3.
        Assert.Same(Game.RightPiller[1], Game.CurrentPiller);
        Assert.Equal(3, Game.CurrentPiller.transform.position.x, 3);
        Assert.True(Game.BallObj.GetComponent<Rigidbody>().velocity.y != 0);

        string tap = player.Do("tap");
        Assert.Contains("sound: Tap", tap);
        // A tap sets the velocity outright. Vector3 equality allows a distance of 1e-5, so small
        // float error still passes.
        Assert.Equal(new Vector3(3.3f, 13.5f, 0), Game.BallObj.GetComponent<Rigidbody>().velocity);
        Assert.True(Game.LightSmokeParticle.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalTapCount"));

        // At the fixed 0.02 s frame, 1.1 s is 55 frames, which is enough for the ball to cross the
        // right limit.
        player.Do("wait 1.1");
        Assert.True(Game.BallObj.transform.position.x < 0, "the ball wraps from the right limit to the left");
        // The shadow tracks the ball's x within 0.1 and is scaled below 1.
        Assert.Equal(Game.BallObj.transform.position.x, Game.ShadowObj.transform.position.x, 0.1);
        Assert.True(Game.ShadowObj.transform.localScale.x < 1);
    }

    [Fact]
    public void GoalFromAboveScoresFlipsTheSideAndSwingsTheNet()
    {
        Player player = new Player().Start().Game();
        GameObject first = Game.CurrentPiller;
        Cloth net = first.GetComponent<NetPillerScript>().NetObj.GetComponent<Cloth>();

        // An enter down with no enter up before it leaves the score at 0, yet the net's cloth
        // still gets a sideways acceleration.
        player.Do("wait 5", "enter down");
        Assert.Equal("0", Game.GoalScoreText.text);
        Assert.NotEqual(0, net.externalAcceleration.x);

        // Enter up then enter down counts a goal and flips the side. After the hide animation the
        // new hoop is at x = -3 and the scored one has moved to x = 8.
        string goal = player.Do("enter up", "wait 0.3", "enter down");
        Assert.Contains("sound: Goal", goal);
        Assert.Equal("1", Game.GoalScoreText.text);
        Assert.Equal(GameManager.Side.LeftSide, Game.CurrenSide);
        Assert.Contains("HIDE PILLER COMPLETED", player.Do("wait 1"));
        Assert.Equal(-3, Game.CurrentPiller.transform.position.x, 3);
        Assert.Equal(8, first.transform.position.x, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void QuickGoalsBuildAPerfectStreakIntoPowerMode()
    {
        Player player = new Player().Start().Game();
        // Two goals 0.6 s apart already show dark smoke.
        player.Do("enter up", "enter down", "wait 0.6", "enter up", "enter down");
        Assert.Contains("DarkSmoke0: particles", player.Show());

        // The third quick goal starts power mode: the camera leaves the hoop's reference position,
        // the hoop burns, and the flame sound and a vibration are printed.
        string power = player.Do("wait 0.6", "enter up", "enter down");
        NetPillerScript hoop = Game.CurrentGoalPiller.GetComponent<NetPillerScript>();
        Assert.NotEqual(hoop.RefCameraPos, Camera.main.transform.position);
        Assert.True(hoop.BurnParticle.isPlaying);
        Assert.Contains("sound: Flame", power);
        Assert.Contains("vibrate", power);
        string shown = player.Do("wait 0.2", "show");
        Assert.Contains("Score: 14", shown);
        Assert.Contains("PerfectCount: PERFECT X3", shown);
        // The +8 matches the streak-3 multiplier in StreakSetsTheMultiplier.
        Assert.Contains("Appraisal: SUPER! +8", shown);
        Assert.Contains("Fire0: particles", shown);
        Assert.Contains("BallSprite: sprite DarkSkin0", shown);
        // Color has no tolerant equality here, so the pillar's material must be exactly black.
        Assert.Equal(Color.black, hoop.PillerObj.GetComponent<Renderer>().material.color);

        // A 0.3 s gap between top and bottom adds only 1 and clears the perfect text, which ends
        // the streak.
        player.Do("wait 0.6", "enter up", "wait 0.3", "enter down");
        Assert.Equal("15", Game.GoalScoreText.text);
        Assert.Equal("+1", Game.IncreamentValueText.text);
        Assert.Equal("", Game.PerfectCountText.text);
    }

    [Theory]
    [InlineData(0, 1, false)]
    [InlineData(1, 2, false)]
    [InlineData(2, 4, false)]
    [InlineData(3, 8, true)]
    [InlineData(4, 8, true)]
    public void StreakSetsTheMultiplier(int streak, int multiplier, bool powerMode)
    {
        new Player().Start().Game();
        Game.CurrentGoalPiller = Game.CurrentPiller;

        // Writing PerfectCount sets the multiplier directly. Streaks 0, 1 and 2 give 1, 2 and 4,
        // and streaks of 3 or more stay at 8 with power mode on.
        Game.PerfectCount = streak;

        Assert.Equal(multiplier, Game.CountIcrValue);
        Assert.Equal(powerMode, Game.isPowerMode);
    }

    [Fact]
    public void RoundTimerAlertsAtHalfTimeAndCountsAGoalWithNoTimeLeft()
    {
        Player player = new Player().Start().Game();
        // After one goal the score is under 25, so the timer is 5 s. At 2.6 s it is past half, and
        // the bar takes AlertColor.
        player.Do("enter up", "enter down", "wait 2.6");
        Assert.Equal(Game.AlertColor, Game.TimerImage.color);
        bool blinked = false;
        for (int i = 0; i < 20; i++)
        {
            // Each pass is one 0.02 s frame. A frame that prints nothing while the bar's x scale
            // is above 1 counts as a blink.
            blinked |= player.Do("wait 0.02") == "" && Game.TimerBarParent.transform.localScale.x > 1;
        }
        Assert.True(blinked);

        // A goal made with no time left still counts and is logged as GoalAtZeroCount. The timer
        // colour then returns to StartColor.
        Assert.Contains("GoalAtZeroCount 1", player.Do("wait 2.5", "enter up", "enter down"));
        Assert.Equal(1, PlayerPrefs.GetInt("GoalAtZeroCount"));
        Assert.Equal(Game.StartColor, Game.TimerImage.color);
        // With no goal for 6.9 s the round times out and offers the second chance.
        Assert.Contains("ASK FOR 2ND CHANCE", player.Do("wait 6.9"));
    }

    [Theory]
    [InlineData(24, 5f)]
    [InlineData(25, 4.5f)]
    [InlineData(50, 4f)]
    [InlineData(75, 3.8f)]
    [InlineData(100, 3.5f)]
    [InlineData(125, 3.2f)]
    [InlineData(150, 3f)]
    [InlineData(175, 2.9f)]
    [InlineData(180, 2.8f)]
    [InlineData(200, 2.7f)]
    [InlineData(225, 2.6f)]
    [InlineData(250, 2.5f)]
    [InlineData(500, 2.4f)]
    [InlineData(700, 2.3f)]
    public void TimerLengthFallsWithTheScore(int score, float seconds)
    {
        new Player().Start().Game();

        Game.GoalScore = score;

        // TimerDuration is a non-public instance field, so it is read by reflection. For example,
        // a score of 24 gives 5 s and a score of 25 gives 4.5 s.
        Assert.Equal(seconds, (float)typeof(GameManager).GetField("TimerDuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game));
    }

    [Theory]
    [InlineData(false, true, true)]
    [InlineData(false, false, false)]
    [InlineData(true, false, true)]
    public void TimeOutOffersASecondChanceOnlyWithAnAdReadyOrNoAdsOwned(bool noAds, bool adReady, bool secondChance)
    {
        Player player = new Player(noAds ? "isNoAdUnlocked=1" : "").Start().Game();
        if (!adReady)
        {
            // Dropping the loaded ad and putting a fresh RewardedAd in its place leaves no ad
            // ready.
            AdManager.Instance._ad = null;
            AdManager.Instance.rewardBasedVideo = new RewardedAd();
        }

        string timeOut = player.Do("enter up", "enter down", "wait 7");

        Assert.Equal(secondChance, timeOut.Contains("ASK FOR 2ND CHANCE"));
        // When no second chance is offered the game ends, seen either as the Home scene or as the
        // best-score text BEST 2.
        Assert.Equal(!secondChance, timeOut.Contains("scene: Home") || Game.BestScoreText.text == "BEST 2");
    }

    [Fact]
    public void SecondChanceAdResumesOnTheSameHoopOnce()
    {
        Player player = new Player().Start().Game();
        player.Do("enter up", "enter down", "wait 8.9");
        GameObject hoop = Game.CurrentPiller;

        // Watching the rewarded video to the end resumes play on the same hoop with its goal
        // enabled.
        Assert.Contains("ad: rewarded video watched to the end", player.Do("click SecondChance"));
        player.Do("wait 1");
        Assert.Same(hoop, Game.CurrentPiller);
        Assert.True(hoop.GetComponent<NetPillerScript>().IsGoalEnable);
        Assert.True(Game.isGameOn);

        // The next time-out shows BEST 6. It then goes Home between 2.5 and 3 s later instead of
        // offering the ad a second time.
        player.Do("enter up", "enter down", "wait 7");
        Assert.Equal("BEST 6", Game.BestScoreText.text);
        Assert.DoesNotContain("scene: Home", player.Do("wait 2.5"));
        Assert.Contains("scene: Home", player.Do("wait 0.5"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SecondChanceEndsTheGameWhenUnusedOrTheAdFails(bool adFails)
    {
        Player player = new Player().Start().Game();
        player.Do("enter up", "enter down", "wait 8.9");
        // Set before the click, so that this show attempt decides whether the ad fails.
        RewardedAd.FailToShow = adFails;

        string end = adFails ? player.Do("click SecondChance", "wait 3.1") : player.Do("wait 5");

        Assert.Contains(adFails ? "ad: rewarded video failed" : "scene: Home", end);
        Assert.Contains("scene: Home", end);
    }

    [Fact]
    public void PauseStopsTheTimerAndTapsUntilTheButtonsSlideOut()
    {
        Player player = new Player().Start().Game();
        // While paused, a tap plays no sound and the timer keeps its value.
        player.Do("enter up", "enter down", "click Pause");
        float timer = Game.GameTimer;
        Assert.DoesNotContain("sound: Tap", player.Do("wait 1", "tap"));
        Assert.Equal(timer, Game.GameTimer);
        Assert.Contains("Resume: sprite PlayIcon, button", player.Show());

        // Resuming waits for the buttons to slide out: the game is still paused at 0.4 s and
        // running again by 0.6 s.
        player.Do("click Resume", "wait 0.4");
        Assert.True(Game.isGamePause);
        player.Do("wait 0.2");
        Assert.False(Game.isGamePause);
        Assert.True(Game.GameTimer > timer);

        Assert.Contains("scene: Home", player.Do("click Pause", "click Home", "wait 0.6"));
    }

    [Fact]
    public void BallHittingTheRingIsNotPerfect()
    {
        Player player = new Player().Start().Game();

        Assert.Contains("Not Perfect", player.Do("hit Ring"));
    }
}
