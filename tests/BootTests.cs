/*
 * Starts the game from nothing and checks what start-up leaves behind: the frame rate and sleep
 * setting, music that fades in, the splash level and the objects that persist. It also checks that
 * menu choices outlive a restart. Steps are given as text to Do, and settings are read back
 * through Save.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : Run
{
    [Fact]
    public void StartUpPreparesTheDeviceStartsTheMusicAndLoadsTheSplash()
    {
        Start();
        Do("wait 10");
        Assert.Equal(70, Application.targetFrameRate);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.DoesNotContain("Light", Get<GeneralGameScript>("GeneralGameScript").googlePlayUrl);
        string log = Log();
        Assert.Contains("music background music started", log);
        Assert.Contains("level 1 loaded", log);
        AudioSource music = Get<AudioSource>("MusicController");
        float early = music.volume;
        Do("wait 20");
        // The music fades in: the first reading must already be above 0.001, and 20 frames later
        // the volume must be at least 0.01 higher.
        Assert.InRange(early, 0.001f, music.volume - 0.01f);
        Assert.True(Find("Savedata") && Find("SoundController") && Find("AndroidBackButton"));
    }

    [Fact]
    public void SettingsTutorialRatingAndSetupsSurviveARestart()
    {
        Menu();
        // The choices are stored by sending the app to the background, with no quit; the second
        // half quits instead and reads prefs.txt as text.
        Do("tap MusicToggle", "tap RateButton", "tap SetupClassic", "background");
        Start();
        Do("wait 1");
        Assert.False(Save.musicEnabled);
        Assert.True(Save.alreadySeenTutorial && Save.hasRated);
        Assert.False(Save.getSetupState("Classic"));
        Do("key Space", "wait 30", "tap SoundToggle", "quit");
        Start();
        Do("wait 1");
        Assert.False(Save.soundEffectsEnabled);
        Assert.Contains("Music disabled=1", File.ReadAllText(Path.Combine(data, "prefs.txt")));
    }
}
