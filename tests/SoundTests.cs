/*
 * Checks audio and ball physics in a match or the menu: the steel ball's body values, hit volume
 * that grows with speed, the music and effects settings, and how repeated sounds are dropped.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SoundTests : Run
{
    [Fact]
    public void EachBallTypeSetsItsBodyAndHitsSoundLouderWithSpeedButNotSoftOnes()
    {
        TwoPlayerMatch();
        Get<Ball>("Ball").setType(ProfileSetup.Profile.Ball.steel);
        Rigidbody2D body = Get<Rigidbody2D>("Ball");
        Assert.Equal("steel", Get<SpriteRenderer>("Ball").sprite.name);
        Assert.Equal("steel", Get<CircleCollider2D>("Ball").sharedMaterial.name);
        Assert.Equal(0.072f, Get<CircleCollider2D>("Ball").radius);
        Assert.Equal(7, body.mass);
        Assert.Equal(6, body.angularDrag);
        Log();
        // A speed-8 hit plays at volume 0.6, while a speed-2.6 hit plays nothing.
        Do("hit Ball Ground 8", "wait 1");
        Assert.Contains("sound steel hit volume 0.6", Log());
        Do("wait 10", "hit Ball Ground 2.6", "wait 10");
        Assert.DoesNotContain("sound", Log());
    }

    [Fact]
    public void MusicFollowsItsSettingAndEffectsPlaySilentWhenOff()
    {
        Menu();
        Do("wait 60");
        AudioSource music = Get<AudioSource>("MusicController");
        // After the menu settles, music plays at 0.1; switching it off sets the volume to 0.
        Assert.Equal(0.1f, music.volume, 3);
        Do("tap MusicToggle", "tap SoundToggle", "wait 1", "tap PlayTwoButton");
        Assert.Equal(0, music.volume);
        Assert.Contains("sound click volume 0", Log());
    }

    [Fact]
    public void ASoundSlotDropsARepeatWithinFifteenHundredthsOfASecond()
    {
        TwoPlayerMatch();
        Log();
        // The second hit, three steps after the first, is dropped. The third hit, six steps after
        // the dropped one, plays.
        Do("hit Ball Ground 4", "wait 3", "hit Ball Ground 4", "wait 3");
        Assert.Single(Regex.Matches(Log(), "sound football hit volume 0.5"));
        Do("wait 3", "hit Ball Ground 4", "wait 1");
        Assert.Single(Regex.Matches(Log(), "sound football hit"));
    }
}
