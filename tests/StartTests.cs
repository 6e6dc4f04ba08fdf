/*
 * Drives the game from launch through Player and checks what it prints: the splash fading into
 * Home, Home drawn from saved prefs with its ads, and the Play button with the back key. Each test
 * starts a fresh run on its own prefs file.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashFadesTheLogoInThenOpensHome()
    {
        Player player = new Player().Start();
        Assert.Contains("Logo: sprite Logo color 1 1 1 0", player.Show());

        // The logo alpha follows time: 0 at launch and 0.5 after half a second. Home is open after
        // two seconds in all, the same wait that Player.Home uses.
        Assert.Contains("Logo: sprite Logo color 1 1 1 0.5", player.Do("wait 0.5", "show"));
        Assert.Contains("scene: Home", player.Do("wait 1.5", "show"));
    }

    [Fact]
    public void HomeShowsTheSavedScoreAndSkinWithAdsAndBackTwiceQuits()
    {
        Player player = new Player("HighScore=42", "SelectedSkin=3").Start();
        string home = player.Do("wait 2", "show");
        Assert.Contains("HighScore: 42", home);
        Assert.Contains("TapBall: sprite Skin3, button", home);
        Assert.Contains("ad: banner shown", home);
        Assert.DoesNotContain("interstitial", home);

        // Escape from gameplay returns Home with an interstitial.
        Assert.Contains("ad: interstitial shown", player.Do("click TapBall", "key Escape", "wait 0.1"));
        // Closing the skins panel shows no ad. On Home the first Escape shows an interstitial and
        // only the second one quits.
        Assert.DoesNotContain("ad:", player.Do("click Skins", "key Escape", "click SkinOK"));
        Assert.Contains("ad: interstitial shown", player.Do("key Escape"));
        Assert.False(Application.isQuitting);
        player.Do("key Escape");
        Assert.True(Application.isQuitting);
        Assert.Equal("42", player.Pref("HighScore"));
    }

    [Fact]
    public void PlayOpensTheGameWithTheClickSoundAndEscapeReturnsHome()
    {
        Player player = new Player().Start().Home();

        string play = player.Do("click TapBall");
        Assert.Contains("sound: PlayButton", play);
        Assert.Contains("scene: " + Scenes.GamePlay, play);
        Assert.Contains("scene: Home", player.Do("wait 1", "key Escape"));
    }
}
