/*
 * Opens the main menu and checks its screens and settings. Swipes move the camera between screens,
 * and decorations animate or follow the clock. It also covers the settings panel and toggles, the
 * setup switches, the play buttons, the rate and full-game links, and what demo and web builds
 * hide. Demo and web builds come from the "--demo" and "--web" arguments to Menu. Values are read
 * again after a quit and a fresh Menu, so each test also covers what is stored.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Run
{
    private static Vector3 Camera() { return Find("MainCamera").transform.position; }

    [Fact]
    public void SwipesMoveTheCameraBetweenScreensAndTheCreditsOpenAndClose()
    {
        Menu();
        Assert.Equal(17.28f, Get<RectTransform>("MainCanvas").sizeDelta.x, 2);
        Assert.Equal(9.5f, Get<RectTransform>("SettingsCanvas").sizeDelta.y, 2);
        // Swipe up shows the screen 12 units above, and each swipe gets 30 frames to settle.
        Do("swipe up", "wait 30");
        Assert.Equal(12, Camera().y);
        Do("swipe down", "wait 30", "swipe left", "wait 30");
        // Swipe left goes to the screen 20 units to the left, and the camera keeps z -10.
        Assert.Equal(new Vector3(-20, 0, -10), Camera());
        Do("swipe right", "wait 30", "swipe right", "wait 30");
        // Two swipes right from there pass the middle screen and reach the one at x 20.
        Assert.Equal(20, Camera().x);
        Do("tap CreditsOpenButton", "wait 3");
        Assert.True(Find("CreditsPanel").activeSelf);
        Do("tap CreditsCloseButton", "wait 3");
        Assert.False(Find("CreditsPanel").activeSelf);
        Do("swipe left", "wait 30");
        Assert.Equal(0, Camera().x);
    }

    [Fact]
    public void DecorationsFollowTheHourPulseSwingDriftAndWrap()
    {
        Menu();
        int hour = DateTime.Now.Hour;
        // The day background shows for local hours 9 through 18, the night one otherwise, and
        // exactly one of them is active.
        Assert.Equal(hour > 8 && hour < 19, Find("DayBackground").activeSelf);
        Assert.NotEqual(Find("DayBackground").activeSelf, Find("NightBackground").activeSelf);
        Transform title = Find("Title").transform, text = Find("PlayText").transform, rotator = Find("MenuPlayer").transform;
        float titleScale = title.localScale.x, titleAngle = title.eulerAngles.z, textScale = text.localScale.x, rotatorAngle = rotator.eulerAngles.z;
        Transform cloud = Find("Cloud").transform;
        float cloudX = cloud.position.x;
        Do("wait 10");
        Assert.NotEqual(titleScale, title.localScale.x);
        Assert.NotEqual(titleAngle, title.eulerAngles.z);
        Assert.NotEqual(textScale, text.localScale.x);
        Assert.NotEqual(rotatorAngle, rotator.eulerAngles.z);
        Assert.Contains("Rot z: ", Log());
        // The cloud drifts one unit per second: 10 frames of 0.02 s move it 0.2.
        Assert.Equal(cloudX + 0.2f, cloud.position.x, 3);
        Do("swipe left", "wait 30", "swipe right", "wait 30");
        // Seventy frames in all, 10 and then 60 while the camera swipes away and back, give 1.4,
        // so the drift keeps going while the cloud is off screen.
        Assert.Equal(cloudX + 1.4f, cloud.position.x, 3);
        Do("move Cloud 10 4.2", "wait 1");
        // From x 10, one frame of drift gives 10.02. The cloud then wraps left by 1280/72 (about
        // 17.78) plus 2 and lands near -9.76.
        Assert.Equal(10 + 0.02f - (1280 / 72f + 2), cloud.position.x, 2);
    }

    [Fact]
    public void SettingsPanelOpensFlipsRedrawsAndSavesAndTheTogglesFlipTheSameValues()
    {
        Menu();
        MainMenu mainMenu = Get<MainMenu>("MainMenu");
        Do("tap SettingsButton", "wait 3");
        Assert.True(Find("SettingsPanel").activeSelf);
        Assert.Equal(MainMenu.Screen.settings, mainMenu.getScreenState());
        Assert.Equal("checkbox on", Get<SpriteRenderer>("MusicCheckboxBox").sprite.name);
        // Each checkbox tap flips one setting: music off, sound off, and the one-player button
        // count to 1.
        Do("tap MusicCheckbox", "wait 2", "tap SoundCheckbox", "wait 2", "tap ButtonCountCheckbox", "wait 2");
        Assert.False(Save.musicEnabled || Save.soundEffectsEnabled);
        Assert.Equal(1, Save.preferedButtonCount);
        Assert.Equal("checkbox off", Get<SpriteRenderer>("MusicCheckboxBox").sprite.name);
        Assert.Equal("ButtonCountCheckbox text off", Get<SpriteRenderer>("ButtonCountCheckboxText").sprite.name);
        // The quit after closing makes the next Menu start from the stored values.
        Do("tap SettingsCloseButton", "wait 2", "quit");
        Assert.False(Find("SettingsPanel").activeSelf);
        Assert.Equal(MainMenu.Screen.mainMenu, mainMenu.getScreenState());

        Menu();
        Assert.False(Get<UnityEngine.UI.Toggle>("MusicToggle").isOn);
        Assert.False(Get<UnityEngine.UI.Toggle>("ButtonMultiToggle").isOn);
        // Tapping the four toggles flips the same stored settings back.
        Do("tap MusicToggle", "tap SoundToggle", "tap ButtonToggle", "tap ButtonMultiToggle");
        Assert.True(Save.musicEnabled && Save.soundEffectsEnabled);
        Assert.Equal(2, Save.preferedButtonCount);
        Assert.Equal(2, Save.preferedButtonCountMulti);
    }

    [Fact]
    public void ASetupSwitchedOffStaysOffAndIsNotDrawnAndTheLastOneRefusesToGoOff()
    {
        Menu();
        Do("tap SetupClassic", "quit");
        Menu();
        Assert.False(Get<UnityEngine.UI.Toggle>("SetupClassic").isOn);
        // With Classic already off, the first three taps leave Zombie as the only setup on, so the
        // tap on Zombie is refused and it stays on.
        Do("tap SetupSquash", "tap SetupBeach", "tap SetupSteel", "tap SetupZombie");
        Assert.True(Get<UnityEngine.UI.Toggle>("SetupZombie").isOn);
        Assert.True(Save.getSetupState("Zombie"));
        Do("tap PlayTwoButton", "wait 40");
        Assert.Equal("Zombie icon", Get<SpriteRenderer>("ProfileIcon").sprite.name);
    }

    [Fact]
    public void ADemoWhoseSetupsWereAllSwitchedOffInTheFullGamePlaysTheFirstOne()
    {
        Menu();
        // Both setups are switched off in the full game, yet the demo must play Classic and keep
        // it after a goal.
        Do("tap SetupClassic", "tap SetupSquash", "quit");
        Menu("--demo");
        Do("tap PlayTwoButton", "wait 40");
        Assert.Equal("Classic icon", Get<SpriteRenderer>("ProfileIcon").sprite.name);
        Do("move Ball 8 0", "wait 160");
        Assert.Equal(1, Get<Score>("LeftScore").getScore());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Classic icon", Get<SpriteRenderer>("ProfileIcon").sprite.name);
    }

    [Fact]
    public void PlayButtonsStartOneOrTwoPlayerMatchesAfterTheFade()
    {
        Menu();
        Save.preferedButtonCountMulti = 2;
        // After 20 frames the menu, level 2, is still loaded; the match, level 3, follows ten
        // frames later.
        Do("tap PlayButton", "wait 20");
        Assert.Equal(2, Application.loadedLevel);
        Do("wait 10");
        Assert.Equal(3, Application.loadedLevel);
        GameSessionConfiguration session = Get<GameSessionConfiguration>("GameSessionConfiguration");
        Assert.Equal(1, session.playerCount);
        // A one-player match takes preferedButtonCount, and a two-player one takes
        // preferedButtonCountMulti, set to 2 above.
        Assert.Equal(Save.preferedButtonCount, session.buttonCount);
        Do("wait 10", "tap BackButton", "wait 30", "tap PlayTwoButton");
        Assert.Contains("sound click volume 0.15", Log());
        Do("wait 40");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(2, session.playerCount);
        Assert.Equal(2, session.buttonCount);
    }

    [Fact]
    public void RateOpensTheStoreOnceAndTheFullGameButtonOnlyShowsInTheDemo()
    {
        Menu();
        Assert.False(Find("FullGameButton").activeSelf);
        Do("tap RateButton", "wait 1");
        // Rate opens the game's store link and then removes the button, which stays gone after a
        // restart.
        Assert.Contains("open URL " + Get<GeneralGameScript>("GeneralGameScript").googlePlayUrl, Log());
        Assert.False(Exists("RateButton"));
        Do("quit");
        Menu();
        Assert.False(Exists("RateButton"));
        Menu("--demo");
        Do("tap FullGameButton", "wait 2");
        Assert.Contains("open URL store://full-game", Log());
    }

    [Fact]
    public void DemoBuildsKeepDemoContentAndWebBuildsHideBothExitButtons()
    {
        Menu("--demo");
        Assert.All(Get<TeamConfig>("TeamConfig").teams, t => Assert.True(t.availableInDemo));
        Assert.Equal(2, Get<ProfileSetup>("ProfileSetup").profiles.Length);
        Assert.EndsWith("Light", Get<GeneralGameScript>("GeneralGameScript").googlePlayUrl);
        Assert.True(Find("FullGameButton").activeSelf);
        Assert.False(Find("SetupClassic").activeSelf);
        Assert.True(Find("ExitButton").activeSelf);
        Do("swipe left", "wait 30");
        // In the demo a swipe left leaves the camera in the middle, while the full game goes to
        // -20.
        Assert.Equal(0, Camera().x);
        Menu("--web");
        Assert.False(Find("ExitButton").activeSelf);
        Assert.False(Find("QuitButton").activeSelf);
        Do("tap QuitButton", "wait 1");
        // Tapping the hidden quit button in a web build records no quit.
        Assert.False(Engine.quit);
    }

    [Fact]
    public void TheExitButtonQuitsAtNormalSpeed()
    {
        Menu();
        // The exit must set a slowed time scale back to 1 before the app quits.
        Time.timeScale = 0.5f;
        Do("tap ExitButton", "wait 5");
        Assert.True(Engine.quit);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("quit", Log());
        Menu();
        Do("tap QuitButton", "wait 1");
        Assert.True(Engine.quit);
    }
}
