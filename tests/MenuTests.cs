/*
 * Covers the main menu and the hero-select screen: the sound toggle and how it is saved, the Play,
 * Rate and More buttons, the Escape key, choosing male or female, Back and Next, and settings that
 * carry over from one scene to another. Results are read from the printed "sound:", "activity:",
 * "open:" and "scene:" lines, from PlayerPrefs, and from the Common settings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithTheOverlayHiddenAndTheSavedSoundState()
    {
        // The menu is opened with sound saved as off. It should show the "sound off" sprite and
        // set the listener volume to 0.
        Common.IsSoundOn = false;
        Program.Load("MainScene");
        Assert.Null(Find("Loading"));
        Assert.Contains("activity: Event(MainStart)", Output);
        Assert.Equal("sound off", Get<UISprite>("Sound").spriteName);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void SoundButtonFlipsSavesAndMutes()
    {
        Program.Load("MainScene");
        Do("click Sound");
        Assert.False(Common.IsSoundOn);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("sound off", Get<UIButton>("Sound").pressedSprite);
        // No button sound is printed when the click turns sound off. Turning it back on saves 1
        // and plays the button sound.
        Assert.DoesNotContain("sound:", Output);
        Do("click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal("sound on", Get<UISprite>("Sound").spriteName);
        Assert.Contains("sound: Sounds/Button", Output);
    }

    [Fact]
    public void PlayShowsTheChosenHeroRunningThenLoadsHeroSelect()
    {
        Common.Sex = SEX.Female;
        Program.Load("MainScene");
        // Play shows the running figure for the chosen hero: the girl's, not the boy's. The button
        // sound comes first, then the MainEnd event, and the scene load follows within 0.04 s.
        Do("click Play");
        Assert.NotNull(Find("GirlRun"));
        Assert.Null(Find("HeroRun"));
        Assert.Contains("sound: Sounds/Button\nactivity: Event(MainEnd)", Output);
        Do("wait 0.04");
        Assert.Contains("scene: SelectPlayer", Output);
    }

    [Theory]
    [InlineData("click Rate", "open: market://details?id=com.example.runandgun")]
    [InlineData("click More", "activity: Event(MoreGameClick)")]
    [InlineData("key Escape", "activity: AskRate()")]
    public void MenuButtonsAndEscapeReachTheStoreAndTheActivity(string command, string expected)
    {
        Program.Load("MainScene");
        Do(command);
        Assert.Contains("sound: Sounds/Button\n" + expected, Output);
    }

    [Fact]
    public void ChoosingFemaleSavesItAndSwapsSpritesAndTile()
    {
        Program.Load("SelectPlayer");
        Do("click Female");
        // Female is saved as 1 under "PlayerChoose". The chosen button gets its selected sprite,
        // the other button gets its plain one, and the selection tile moves onto the chosen
        // button.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerChoose"));
        Assert.Equal("boy", Get<Image>("Male").sprite.name);
        Assert.Equal("girl selected", Get<Image>("Female").sprite.name);
        Assert.Equal(Find("Female").transform.position, Find("TileSelect").transform.position);
        Do("click Male");
        Assert.Equal(SEX.Male, Common.Sex);
        Assert.Equal(Find("Male").transform.position, Find("TileSelect").transform.position);
    }

    [Fact]
    public void BackLoadsTheMenuAndNextAnimatesIntoLevel1()
    {
        Program.Load("SelectPlayer");
        Do("click Back", "wait 0.02");
        Assert.Contains("scene: MainScene", Output);
        Program.Load("SelectPlayer");
        // Next plays the select animation, shows the running hero by about 1.35 s, and loads
        // Level1 by 1.45 s.
        Do("click Next", "wait 0.6");
        Assert.NotNull(Find("SelectAnimation"));
        Do("wait 0.75");
        Assert.NotNull(Find("HeroRun"));
        Do("wait 0.1");
        Assert.Contains("scene: Level1", Output);
    }

    [Fact]
    public void SettingsAreKeptAcrossScenes()
    {
        // The defaults hold at the start because the GameTest constructor clears PlayerPrefs.
        Assert.True(Common.IsSoundOn);
        Assert.Equal(SEX.Male, Common.Sex);
        Program.Load("SelectPlayer");
        Do("click Female");
        Program.Load("MainScene");
        Do("click Sound");
        Program.Load("Level1");
        // The female choice and the muted sound carry into Level1: there is no boy's gun, the
        // volume is 0, and SoundOn is stored as 0.
        Assert.Null(Find("BoyGun"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
    }
}
