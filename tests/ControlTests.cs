using UnityEngine;
using Xunit;

public class ControlTests : Run
{
    [Fact]
    public void ControlButtonGoesThroughItsPressCycleOverFrames()
    {
        TwoPlayerMatch();
        ControlButton button = Get<ControlButton>("P1B1");
        Do("key W 5", "wait 1");
        Assert.True(button.isJustPressed());
        Do("wait 1");
        Assert.True(button.isPressed());
        Assert.False(button.isJustPressed());
        Assert.Equal("P1B1 pressed", Get<SpriteRenderer>("P1B1").sprite.name);
        Do("wait 4");
        Assert.True(button.isJustReleased());
        Assert.Equal(0.1f / button.maxTime, button.getReleasedForce(), 3);
        Do("wait 1");
        Assert.False(button.isPressed() || button.isJustReleased());
        Assert.Equal("P1B1", Get<SpriteRenderer>("P1B1").sprite.name);
    }
}
