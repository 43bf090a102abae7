/*
 * Follows the splash logo's fade and which level comes next: level 1 is the splash, 2 the menu and
 * 3 the match.
 */
using UnityEngine;
using Xunit;

public class SplashTests : Run
{
    [Fact]
    public void LogosFadeInHoldAndOutThenAFirstRunGoesToAOnePlayerTutorialMatch()
    {
        Start();
        Do("wait 2");
        SpriteRenderer logo = Get<SpriteRenderer>("StudioLogo");
        // Alpha starts at 0, is partway up by step 17, full at 67, falling by 107, and nearly gone
        // by 137.
        Assert.Equal(0, logo.color.a);
        Do("wait 15");
        Assert.InRange(logo.color.a, 0.3f, 0.8f);
        Do("wait 50");
        Assert.Equal(1, logo.color.a);
        Do("wait 40");
        Assert.InRange(logo.color.a, 0.5f, 0.99f);
        Do("wait 30");
        Assert.InRange(logo.color.a, 0, 0.1f);
        Assert.Equal(1, Application.loadedLevel);
        Do("wait 200");
        // On a first run the splash leads to a one-player match using the preferred button count.
        Assert.Equal(3, Application.loadedLevel);
        GameSessionConfiguration session = Get<GameSessionConfiguration>("GameSessionConfiguration");
        Assert.Equal(1, session.playerCount);
        Assert.Equal(Save.preferedButtonCount, session.buttonCount);
    }

    [Fact]
    public void ALaterRunEndsInTheMenu()
    {
        Start();
        Do("wait 1");
        Save.alreadySeenTutorial = true;
        // Once the tutorial is marked seen, the splash still runs its full length before the menu
        // loads.
        Do("wait 270");
        Assert.Equal(1, Application.loadedLevel);
        Do("wait 20");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void AKeySkipsTheSplashToTheTutorialOnAFirstRun()
    {
        Start();
        Do("wait 5", "key Space 3", "wait 30");
        Assert.Equal(3, Application.loadedLevel);
        // A skipped splash still loads level 3 only once.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log(), "level 3 loaded"));
    }
}
