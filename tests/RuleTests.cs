/*
 * Exercises game rules through the running host: session count clamping, random setup and team
 * draws, the prefs file written on quit, score digits, and line intersection. Each test reads
 * components straight off named scene objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RuleTests : Run
{
    [Fact]
    public void SessionCountsAreClampedToOneOrTwo()
    {
        Start();
        Do("wait 1");
        GameSessionConfiguration session = Get<GameSessionConfiguration>("GameSessionConfiguration");
        // Assignments read back clamped to 1..2: 0 and -1 give 1, while 3 and 5 give 2.
        session.playerCount = 0;
        Assert.Equal(1, session.playerCount);
        session.playerCount = 3;
        Assert.Equal(2, session.playerCount);
        session.buttonCount = -1;
        Assert.Equal(1, session.buttonCount);
        session.buttonCount = 5;
        Assert.Equal(2, session.buttonCount);
    }

    [Fact]
    public void RandomSetupsSkipTheLastOneAndSwitchedOffOnes()
    {
        Start();
        Do("wait 1");
        ProfileSetup setup = Get<ProfileSetup>("ProfileSetup");
        // Beach can be switched off because other setups stay on. Across 50 draws starting from
        // the default profile, each draw must differ from the previous one and never be Beach.
        Assert.True(setup.setSetupState("Beach", false));
        ProfileSetup.Profile last = setup.getDefaultProfile();
        for (int i = 0; i < 50; i++)
        {
            ProfileSetup.Profile drawn = setup.getRandomProfile();
            Assert.NotSame(last, drawn);
            Assert.NotEqual("Beach", drawn.name);
            last = drawn;
        }
    }

    [Fact]
    public void SwitchingASetupToTheStateItHasStillLeavesTheLastOneOn()
    {
        Start();
        Do("wait 1");
        ProfileSetup setup = Get<ProfileSetup>("ProfileSetup");
        // Switching on a setup that is already on still returns true, each time.
        Assert.True(setup.setSetupState("Classic", true));
        Assert.True(setup.setSetupState("Classic", true));
        foreach (string name in new[] { "Classic", "Squash", "Beach", "Steel" }) Assert.True(setup.setSetupState(name, false));
        // With the four others off, Zombie is the only setup on, so switching it off is refused
        // and it becomes the default profile.
        Assert.False(setup.setSetupState("Zombie", false));
        Assert.Equal("Zombie", setup.getDefaultProfile().name);
    }

    [Fact]
    public void RandomTeamsNeverRepeatThePreviousOne()
    {
        Start();
        Do("wait 1");
        TeamConfig teams = Get<TeamConfig>("TeamConfig");
        TeamConfig.Team last = teams.getRandomTeam();
        for (int i = 0; i < 50; i++)
        {
            // Each draw is compared by reference with the one before it.
            TeamConfig.Team drawn = teams.getRandomTeam();
            Assert.NotSame(last, drawn);
            last = drawn;
        }
    }

    [Fact]
    public void SavedataStoresSwitchesInvertedAndSetupsAsOneForOff()
    {
        Start();
        Do("wait 1");
        // Switches are saved as disabled flags, so music off writes 1 and sound on writes 0.
        // Setups are saved as 1 for off and 2 for on, in prefs.txt under the test's data folder.
        Save.musicEnabled = false;
        Save.soundEffectsEnabled = true;
        Save.setSetupState("Classic", false);
        Save.setSetupState("Squash", true);
        Do("quit");
        string prefs = File.ReadAllText(Path.Combine(data, "prefs.txt"));
        Assert.Contains("Music disabled=1", prefs);
        Assert.Contains("Sound effects disabled=0", prefs);
        Assert.Contains("Setup actived Classic=1", prefs);
        Assert.Contains("Setup actived Squash=2", prefs);
        Assert.True(Save.getSetupState("Squash") && Save.getSetupState("Zombie"));
    }

    [Fact]
    public void ScoresStayAtZeroWrapPastTheirSpritesAndTheTensDigitHidesAtZero()
    {
        TwoPlayerMatch();
        Score score = Get<Score>("LeftScore");
        // Decrementing at zero stays at zero, and ten increments from zero wrap back to 0 with the
        // digit 0 sprite.
        score.decrementScore();
        Assert.Equal(0, score.getScore());
        for (int i = 0; i < 10; i++) score.incrementScore();
        Assert.Equal(0, score.getScore());
        Assert.Equal("digit 0", Get<SpriteRenderer>("LeftScore").sprite.name);
        ScoreDozen dozen = Get<ScoreDozen>("LeftScoreDozen");
        SpriteRenderer tens = Get<SpriteRenderer>("LeftScoreDozen");
        // The tens digit is hidden at 0 and shown with its sprite at 3. The value -2 clamps to 0
        // and hides it again.
        Assert.False(tens.enabled);
        dozen.setScoreDozen(3);
        Assert.True(tens.enabled);
        Assert.Equal("digit 3", tens.sprite.name);
        dozen.setScoreDozen(-2);
        Assert.Equal(0, dozen.getScoreDozen());
        Assert.False(tens.enabled);
    }

    [Fact]
    public void LinesMeetAtOnePointAndParallelOnesThrow()
    {
        Assert.Equal(new Vector2(1, 1), Util.Math.getLineIntersectionPoint(new Vector2(0, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0)));
        // Both lines have slope 1, so they never meet and exactly Exception must be thrown.
        Assert.Throws<Exception>(() => Util.Math.getLineIntersectionPoint(new Vector2(0, 0), new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 2)));
    }
}
