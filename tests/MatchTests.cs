/*
 * Plays matches and checks what each event does to score, time scale, texts, sounds and levels.
 * The events are a goal, a ball out above the goal, a player hitting the box behind a goal, pause
 * and resume, the back and escape keys, the first-match tutorial and a five-goal win. The ball is
 * moved to a goal with Do steps, and frames are waited out while slow motion runs. Log() is read
 * both to check sounds and loads and to drain earlier lines.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchTests : Run
{
    /// <summary>
    /// Opacity of the named object's sprite: 0 means the text or button is hidden, 1 means fully
    /// shown.
    /// </summary>
    private static float Alpha(string name) { return Get<SpriteRenderer>(name).color.a; }

    [Fact]
    public void AMatchDrawsItsSetupAndAGoalScoresSlowsTimeAndRespawns()
    {
        TwoPlayerMatch();
        Assert.True(Find("StadiumEarth").activeSelf);
        Assert.False(Find("StadiumMoon").activeSelf || Find("StadiumStreet").activeSelf);
        Assert.Equal(-9.81f, Physics2D.gravity.y);
        Assert.Equal("football", Get<SpriteRenderer>("Ball").sprite.name);
        Assert.True(Find("Head").activeSelf);
        Assert.False(Get<Player>("Player(Clone)").spaceSuitHelmetAccessory.activeSelf);
        Assert.Equal(370000f, Get<Player>("Player(Clone)").actionForce);
        Assert.Equal(4, All("Player(Clone)").Length);
        Assert.True(Find("TwoPlayersOneButton").activeSelf);
        Assert.False(Find("TwoPlayersTwoButtons").activeSelf);
        // The team name sits left of -2.5 by its sprite's pixel width over 200, so a 300-pixel
        // sprite places it at -4.0.
        Assert.Equal(-2.5f - Get<SpriteRenderer>("LeftTeamName").sprite.rect.width / 200, Find("LeftTeamName").transform.position.x, 3);
        Transform icon = Find("ProfileIcon").transform;
        float iconAngle = icon.eulerAngles.z;
        Do("wait 100");
        // After 100 frames the profile icon has turned and the hint has faded out fully.
        Assert.NotEqual(iconAngle, icon.eulerAngles.z);
        Assert.Equal(0, Alpha("Hint"), 3);

        // The ball at x 8, height 0, scores for the left team.
        Do("move Ball 8 0", "wait 10");
        Assert.Equal(1, Get<Score>("LeftScore").getScore());
        Assert.Equal("digit 1", Get<SpriteRenderer>("LeftScore").sprite.name);
        // A goal slows time to 0.2 and fades the goal text in. After 145 more frames time is back
        // to 1 and the ball is respawned.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(0.5f < Alpha("GoalText"));
        Assert.Contains("sound goal volume 0.15", Log());
        Do("wait 145");
        Assert.Equal(1, Time.timeScale);
        // The ball comes back on the side that conceded: x 0.9 after the left scores, and -0.9
        // after the right scores in the next test.
        Assert.Equal(new Vector3(0.9f, 2, 0), Find("Ball").transform.position);
        Do("wait 10");
        Assert.Equal(0, Alpha("GoalText"), 3);
    }

    [Fact]
    public void ABallOutAboveTheGoalOnlyShowsTheOutTextAndOneBelowTheLeftGoalScoresForTheRight()
    {
        TwoPlayerMatch();
        // At height 3 the ball passes above the goal: there is no score and no slow motion, only
        // the out text and sound.
        Do("move Ball 8 3", "wait 20");
        Assert.Equal(0, Get<Score>("LeftScore").getScore() + Get<Score>("RightScore").getScore());
        Assert.Equal(1, Alpha("OutText"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("sound out volume 0.2", Log());
        // x -8 at height 0 is the left goal, which scores for the right team.
        Do("wait 140", "move Ball -8 0", "wait 1");
        Assert.Equal(1, Get<Score>("RightScore").getScore());
        Do("wait 155");
        Assert.Equal(-0.9f, Find("Ball").transform.position.x);
    }

    [Fact]
    public void APlayerHittingTheBoxBehindTheGoalFallsApartAndItsTeamDies()
    {
        TwoPlayerMatch();
        GameObject player = Find("Player(Clone)");
        GameObject body = Find("Body");
        Do("hit Body LeftGoalBack", "hit Body#2 LeftGoalBack", "wait 1");
        // Within one frame the player loses its control and AI scripts, its joints and its
        // colliders, and the body is flung at (2000, 2000).
        Assert.Null(player.GetComponent<Player>());
        Assert.Null(player.GetComponent<PlayerAI>());
        Assert.Empty(Find("MainLeg").GetComponents<Joint2D>());
        Assert.Empty(body.GetComponents<BoxCollider2D>());
        Assert.Empty(Find("LeftFoot").GetComponents<CircleCollider2D>());
        // Compared as text, so float differences below the two printed decimals do not fail the
        // check.
        Assert.Equal(new Vector2(2000, 2000).ToString(), body.GetComponent<Rigidbody2D>().velocity.ToString());
        // The death sound and the slow motion come one frame after the fall, not in the same
        // frame.
        Assert.DoesNotContain("sound death", Log());
        Do("wait 1");
        Assert.Contains("sound death volume 0.2", Log());
        Assert.Equal(0.2f, Time.timeScale);
        Do("wait 10");
        Assert.True(0 < Alpha("DeathText"));
        Do("wait 150");
        Assert.Equal(4, All("Player(Clone)").Length);
        Assert.NotNull(Get<Player>("Player(Clone)"));
    }

    [Fact]
    public void PauseStopsTimeAndResumesReloadRestartsAndBackLeavesTheMatch()
    {
        TwoPlayerMatch();
        Do("tap PauseButton", "wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("play", Get<SpriteRenderer>("PauseButton").sprite.name);
        Do("tap PauseButton", "wait 2");
        Assert.Equal(1, Time.timeScale);
        // Coming to the foreground keeps time running; going to the background pauses it.
        Do("foreground", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Do("background", "wait 1");
        Assert.Equal(0, Time.timeScale);
        // Called only to drain the log, so the next check sees only the reload.
        Log();
        Do("tap ReloadButton", "wait 20");
        Assert.Contains("level 3 loaded", Log());
        Assert.Equal(1, Time.timeScale);
        Do("wait 20", "tap BackButton", "wait 20");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void EscapeGoesBackALevelInTheMatchAndSendsTheAppToTheBackgroundInTheMenu()
    {
        TwoPlayerMatch();
        Do("tap PauseButton", "wait 2", "key Escape", "wait 20");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Log();
        Do("wait 20", "key Escape", "wait 1");
        // The text joins the class, field and method names with dots, and the true argument prints
        // as "True" through string.Join.
        Assert.Contains("android com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(True)", Log());
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void TheFirstMatchNearlyStopsTimeUntilTheTutorialIsDismissed()
    {
        Start();
        Do("wait 340");
        Assert.Equal(3, Application.loadedLevel);
        // On a first run the match opens at a time scale of 0.025 under the tutorial until it is
        // tapped away. The stored flag then keeps it hidden on reload.
        Assert.Equal(0.025f, Time.timeScale);
        Assert.True(Find("Tutorial").activeSelf);
        Do("tap TutorialButton", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("Tutorial").activeSelf);
        Assert.True(Save.alreadySeenTutorial);
        Do("tap ReloadButton", "wait 20");
        Assert.False(Find("Tutorial").activeSelf);
    }

    private void Win()
    {
        // Each of the five goals is followed by 160 frames, enough for the slow motion and respawn
        // seen in the goal test.
        for (int i = 0; i < 5; i++) Do("move Ball 8 0", "wait 160");
    }

    [Fact]
    public void FiveGoalsWinTheEndMenuFadesInAndItsButtonsLeaveAtNormalSpeed()
    {
        TwoPlayerMatch();
        Win();
        // A win slows time to 0.1, fades in the end menu, moves the left score to (-1.5, 2) and
        // hides the dash.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Find("EndGame").activeSelf);
        Assert.Equal(1, Alpha("PlayAgainButton"));
        Assert.Equal(0, Alpha("Dash"));
        Assert.Equal(new Vector3(-1.5f, 2, 0), Find("LeftScore").transform.position);
        Assert.Equal(1, Alpha("LeftWinsText"));
        Assert.Equal(0, Alpha("RightWinsText"));
        Assert.Contains("sound win volume 0.15", Log());
        Do("tap PlayAgainButton", "wait 20");
        Assert.Equal(1, Time.timeScale);
        // There must be exactly one level 3 load in the drained log: the one from playing again.
        Assert.Single(Regex.Matches(Log(), "level 3 loaded"));
        Do("wait 20");
        Win();
        Do("tap GoBackButton", "wait 30");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Application.loadedLevel);
    }
}
