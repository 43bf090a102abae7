/*
 * Drives the player controls frame by frame. It covers a button's press and release states, the
 * leg hinges a held button drives, how tilt and a mirrored player change the push, and when the
 * computer presses its button. Each test starts a match, sets keys, contacts or positions with Do
 * steps, and reads component state between frames. Where physics would move a joint, the test sets
 * its limit state by hand. Time runs in frames of 0.02 s, so 5 frames make 0.1 s.
 */
using System;
using UnityEngine;
using Xunit;

public class ControlTests : Run
{
    [Fact]
    public void ControlButtonGoesThroughItsPressCycleOverFrames()
    {
        TwoPlayerMatch();
        ControlButton button = Get<ControlButton>("P1B1");
        // W is held for five frames: after one frame the press is new, and after the next it is
        // only held.
        Do("key W 5", "wait 1");
        Assert.True(button.isJustPressed());
        Do("wait 1");
        Assert.True(button.isPressed());
        Assert.False(button.isJustPressed());
        Assert.Equal("P1B1 pressed", Get<SpriteRenderer>("P1B1").sprite.name);
        Do("wait 4");
        Assert.True(button.isJustReleased());
        // The key was down for five frames of 0.02 s, 0.1 s in all, so the released force is that
        // share of maxTime; a maxTime of 0.5 would give 0.2.
        Assert.Equal(0.1f / button.maxTime, button.getReleasedForce(), 3);
        Do("wait 1");
        // One frame after the release both states are gone, and the sprite has its plain name
        // again.
        Assert.False(button.isPressed() || button.isJustReleased());
        Assert.Equal("P1B1", Get<SpriteRenderer>("P1B1").sprite.name);
    }

    [Fact]
    public void HoldingInContactPushesTheBodyUpDrivesTheLegsAndSwapsTheirCollidersThenTheBodyRocksBack()
    {
        TwoPlayerMatch();
        GameObject body = Find("Body");
        LegHinge main = Get<LegHinge>("MainLeg"), secondary = Get<LegHinge>("SecondaryLeg");
        // The body touches the ground while W is held for ten frames, so the push and both leg
        // motors can be seen three frames in.
        Do("hit Body Ground 4 30", "key W 10", "wait 3");
        Assert.True(0 < body.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(main.isActive() && secondary.isActive());
        Assert.Equal(main.motorForce, main.joint.motor.motorSpeed);
        Assert.Equal(secondary.motorForce, secondary.joint.motor.motorSpeed);
        // While the legs are driven, the leg's box collider is solid and the ball collider is a
        // trigger; the two swap back once the legs reach their limits.
        Assert.False(Get<BoxCollider2D>("MainLeg").isTrigger);
        Assert.True(Get<CircleCollider2D>("LegBall").isTrigger);
        Do("wait 9");
        Assert.Equal(-main.reverseMotorForce, main.joint.motor.motorSpeed);
        // What physics would do: the released motors carry the legs to a limit.
        foreach (LegHinge leg in new[] { main, secondary })
        {
            leg.joint.limitState = 0 > leg.joint.motor.motorSpeed ? JointLimitState2D.LowerLimit : JointLimitState2D.UpperLimit;
        }
        // The angle is taken before the limits are reached, so the rock back shows as a drop in z
        // two frames later.
        float angle = body.transform.eulerAngles.z;
        Do("wait 2");
        Assert.True(Get<BoxCollider2D>("MainLeg").isTrigger);
        Assert.False(Get<CircleCollider2D>("LegBall").isTrigger);
        Assert.True(body.transform.eulerAngles.z < angle);
    }

    [Fact]
    public void ABodyKnockedPastItsRockingTargetRocksBackInsteadOfSpinning()
    {
        TwoPlayerMatch();
        GameObject body = Find("Body");
        body.transform.eulerAngles = new Vector3(0, 0, 10);
        Do("hit Body Ground 4 10", "wait 2");
        // Rocking toward -20, it is knocked to -30: it turns back toward +20, not a whole turn on.
        body.transform.eulerAngles = new Vector3(0, 0, -30);
        Do("wait 2");
        // Setting -30 reads back as 330 through Normalize360. Turning back toward +20 raises z
        // above 330, while going on the long way toward -20 would take it below 330. 340 caps how
        // far two frames may turn it.
        Assert.InRange(body.transform.eulerAngles.z, 330.1f, 340);
    }

    [Fact]
    public void LegHingesMirrorTheirRangeOnAFlippedPlayer()
    {
        TwoPlayerMatch();
        Do("wait 1");
        GameObject[] legs = All("MainLeg");
        // legs[0] belongs to a player drawn mirrored, with a negative x scale; legs[2] belongs to
        // one that is not.
        Assert.True(0 > legs[0].transform.localScale.x);
        // On the flipped leg the range is negated and swapped, so 0..80 becomes -80..0, and the
        // motor speed changes sign from -650 to 650.
        Assert.Equal(-80, legs[0].GetComponent<HingeJoint2D>().limits.min);
        Assert.Equal(0, legs[0].GetComponent<HingeJoint2D>().limits.max);
        Assert.Equal(650, legs[0].GetComponent<HingeJoint2D>().motor.motorSpeed);
        Assert.Equal(0, legs[2].GetComponent<HingeJoint2D>().limits.min);
        Assert.Equal(80, legs[2].GetComponent<HingeJoint2D>().limits.max);
        Assert.Equal(-650, legs[2].GetComponent<HingeJoint2D>().motor.motorSpeed);
    }

    [Fact]
    public void ATiltedPlayerIsPushedLess()
    {
        TwoPlayerMatch();
        GameObject[] bodies = All("Body");
        bodies[1].transform.eulerAngles = new Vector3(0, 0, 80);
        bodies[2].transform.eulerAngles = new Vector3(0, 0, -100);
        // All three bodies touch the ground while both players' keys are held, so they are pushed
        // at the same moment.
        Do("hit Body Ground 4 5", "hit Body#2 Ground 4 5", "hit Body#3 Ground 4 5", "key W 5", "key UpArrow 5", "wait 4");
        float upright = bodies[0].GetComponent<Rigidbody2D>().velocity.magnitude;
        Assert.True(0 < upright);
        // Against the upright body at 0 degrees, the body at 80 degrees must move at 0.7/1.2 of
        // its speed, about 0.583, and the one at -100 degrees at 0.2/1.2, about 0.167.
        Assert.Equal(0.7f / 1.2f, bodies[1].GetComponent<Rigidbody2D>().velocity.magnitude / upright, 3);
        Assert.Equal(0.2f / 1.2f, bodies[2].GetComponent<Rigidbody2D>().velocity.magnitude / upright, 3);
    }

    [Fact]
    public void TheComputerPressesAndReleasesTheLeftTeamsButtonAsTheBallComesNear()
    {
        Menu();
        Save.preferedButtonCount = 1;
        Do("tap PlayButton", "wait 40");
        Assert.True(Find("OnePlayerOneButtonRight").activeSelf);
        ControlButton button = Get<ControlButton>("P1B2");
        Assert.False(button.isPressed());
        Vector3 foot = Find("LeftFoot").transform.position;
        // The ball is put 0.4 right of and 0.1 above the left foot. The computer must press within
        // two frames and let go within the next fifteen.
        Do(FormattableString.Invariant($"move Ball {foot.x + 0.4f} {foot.y + 0.1f}"), "wait 2");
        Assert.True(button.isPressed());
        Do("wait 15");
        Assert.False(button.isPressed());
    }

    [Fact]
    public void TheComputerTimesAHeaderByTheHeadsOwnDistanceToWhereTheBallCrosses()
    {
        // The ball, 1 ahead at 1.2 units/s, crosses the head line 2 above the head: both in 0.83 s.
        ComputerSees("Head", 2, -1.2f);
    }

    [Fact]
    public void TheComputerTimesASaveByTheBodysOwnDistanceToWhereTheBallCrosses()
    {
        // The ball, 1 ahead at 4.8 units/s, crosses the up axis half a unit up the body.
        ComputerSees("Body", 0.5f, -4.8f);
    }

    private void ComputerSees(string part, float along, float speed)
    {
        Menu();
        Save.preferedButtonCount = 1;
        Do("tap PlayButton", "wait 40");
        ControlButton button = Get<ControlButton>("P1B2");
        Assert.False(button.isPressed());
        // The crossing point lies along the body's up direction from the named part, so a tilted
        // player still gets a point on its own axis.
        Vector3 crossing = Find(part).transform.position + Find("Body").transform.up * along;
        // The ball starts one unit right of that point at the same height and moves left, so it
        // reaches the crossing in 1/|speed| seconds; the press must come within two frames.
        Do(FormattableString.Invariant($"move Ball {crossing.x + 1} {crossing.y}"));
        Get<Rigidbody2D>("Ball").velocity = new Vector2(speed, 0);
        Do("wait 2");
        Assert.True(button.isPressed());
    }
}
