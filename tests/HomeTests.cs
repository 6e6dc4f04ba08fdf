/*
 * Drives the home scene's skin and settings panels through a Player and checks the lines Show
 * prints. It also checks the values Pref reads back from saved preferences. Choices are checked
 * again after Restart and inside a game, so they persist only through what is saved.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void SkinPanelStagesAndSavesAnUnlockedSkinThatTheGameThenUses()
    {
        // The seeds UnlockedSkinList3=1 and a LastPlayedDate from Player.Day(-1) make
        // UnlockIndication appear until the skin panel is opened.
        Player player = new Player("UnlockedSkinList3=1", "LastPlayedDate=" + Player.Day(-1)).Start().Home();
        Assert.Contains("UnlockIndication", player.Show());

        string panel = player.Do("click Skins", "show");
        Assert.DoesNotContain("UnlockIndication", panel);
        // With 3 of 18 skins unlocked the fill is 3/18 = 0.1667, printed as 0.17.
        Assert.Contains("TotalUnlocked: 3/18", panel);
        Assert.Contains("ProgressBar: sprite ProgressBar fill 0.17", panel);
        Assert.Contains("Skin3: sprite Skin3, button", panel);
        Assert.Contains("Skin4: sprite Skin4 color 1 1 1 0.3, button", panel);
        // Clicking a skin only stages it: the home ball keeps Skin0 until SkinOK is clicked.
        Assert.Contains("TapBall: sprite Skin0", player.Do("click Skin3", "show"));

        string home = player.Do("click SkinOK", "show");
        Assert.Contains("TapBall: sprite Skin3", home);
        Assert.DoesNotContain("SkinOK", home);

        // After Restart the saved skin index 3 drives the home ball, the game's ball sprite, the
        // light smoke and the background tint.
        Assert.Contains("TapBall: sprite Skin3", player.Restart().Home().Show());
        string game = player.Do("click TapBall", "wait 1", "tap", "show");
        Assert.Contains("BallSprite: sprite Skin3", game);
        Assert.Contains("LightSmoke3: particles", game);
        Assert.Equal(GameManager.instance.BGTintColor[3], GameManager.instance.TargetBGColor);
        Assert.Equal("3", player.Pref("SelectedSkin"));
    }

    [Fact]
    public void LockedSkinPopUpShowsItsRuleProgressAndOwnUnlockButton()
    {
        Player player = new Player("HighScore=42").Start().Home();

        string popUp = player.Do("click Skins", "click Skin1", "wait 0.5", "show");
        // A HighScore of 42 against a 100-point rule gives MinMax 42/100 and a fill of 0.42. Only
        // the opened skin's unlock button is shown.
        Assert.Contains("UnlockRule: Score <B><color=#FFD344FF>100</color></B> points in one game", popUp);
        Assert.Contains("MinMax: 42/100", popUp);
        Assert.Contains("PopUpProgressBar: sprite PopUpProgressBar fill 0.42", popUp);
        Assert.Contains("Unlock1: sprite Unlock1, button", popUp);
        Assert.DoesNotContain("Unlock2", popUp);

        string noMax = player.Do("click Skin7", "show");
        // A rule with no numeric target prints no MinMax line, and the unlock button switches to
        // the newly opened skin.
        Assert.Contains("UnlockRule: Come back tomorrow", noMax);
        Assert.DoesNotContain("MinMax", noMax);
        Assert.Contains("Unlock7", noMax);
        Assert.DoesNotContain("Unlock1", noMax);

        Assert.DoesNotContain("UnlockRule", player.Do("click PopUpClose", "wait 0.5", "show"));
    }

    [Fact]
    public void SettingsToggleVibrateAndSoundAndKeepThem()
    {
        Player player = new Player().Start().Home();
        Assert.DoesNotContain("Vibrate", player.Show());

        Assert.Contains("Vibrate: sprite VibrateOn", player.Do("click Settings", "wait 0.6", "show"));
        player.Do("click Vibrate");
        // Turning vibrate off clears SettingManager.isVibrateOn. The sound click then prints
        // nothing, because all five audio sources are muted and a muted AudioSource prints nothing
        // when it plays.
        Assert.False(SettingManager.isVibrateOn);
        Assert.DoesNotContain("sound:", player.Do("click Sound"));
        SoundManager sound = SoundManager.instance;
        Assert.All(new[] { sound.BGAudioSource, sound.FXAudioSource, sound.UIAudioSource, sound.ExtraAudioSource, sound.ExtraAudioSource2 }, s => Assert.True(s.mute));
        string off = player.Show();
        Assert.Contains("Vibrate: sprite VibrateOff", off);
        Assert.Contains("Sound: sprite SoundOff", off);
        Assert.DoesNotContain("Vibrate", player.Do("click Settings", "wait 0.5", "show"));

        player.Restart().Home();
        // After Restart both settings stay off and are saved as 0. Three quick goals still reach
        // PERFECT X3 without printing any sound or vibrate.
        Assert.Contains("Sound: sprite SoundOff", player.Do("click Settings", "wait 0.6", "show"));
        Assert.Equal("0", player.Pref("Vibrate"));
        Assert.Equal("0", player.Pref("IsSound"));
        string game = player.Do("click TapBall", "wait 1", "tap", "enter up", "enter down", "wait 0.6",
            "enter up", "enter down", "wait 0.6", "enter up", "enter down");
        Assert.Contains("PERFECT X3", player.Show());
        Assert.DoesNotContain("sound:", game);
        Assert.DoesNotContain("vibrate", game);
    }

    [Fact]
    public void VibrateAndSoundAreOnWhenNoKeyIsSaved()
    {
        Player player = new Player().Start().Home();

        string settings = player.Do("click Settings", "wait 0.6", "show");
        Assert.Contains("Vibrate: sprite VibrateOn", settings);
        Assert.Contains("Sound: sprite SoundOn", settings);
        Assert.True(SettingManager.isVibrateOn);
        Assert.True(SoundManager.instance.IsSound);
        // Quitting saves preferences, yet neither key is written, so the default on state is never
        // stored as a value.
        player.Do("quit");
        Assert.Null(player.Pref("Vibrate"));
        Assert.Null(player.Pref("IsSound"));
    }
}
