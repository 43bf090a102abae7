/*
 * Routes button queries for up to two players with up to two buttons each to the four
 * ControlButton slots set in the inspector. Every method switches on the player number (1 or 2),
 * then tests the button number (1 or 2) and whether that slot is assigned, and forwards the call
 * to the matching ControlButton. Any other player or button number, or an empty slot, falls
 * through: reads give 0f or false, and a forced press or release does nothing. A layout can
 * therefore leave slots it does not use unassigned without causing errors.
 */
using UnityEngine;

public class ControlButtonGroup : MonoBehaviour 
{
    /// <summary>
    /// Slot names give the player first, then the button, so p1b2 answers plr 1, btn 2.
    /// </summary>
    public ControlButton p1b1;
    public ControlButton p1b2;
    public ControlButton p2b1;
    public ControlButton p2b2;

    /// <summary>
    /// Returns the force that the chosen button reports on release. For example, (2, 1) reads p2b1,
    /// while (3, 1) or an unassigned slot returns 0f.
    /// </summary>
    public float getButtonForce(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1)
                return p1b1.getReleasedForce();
            if (2 == btn && null != p1b2)
                return p1b2.getReleasedForce();
            break;

        case 2:
            if (1 == btn && null != p2b1)
                return p2b1.getReleasedForce();
            if (2 == btn && null != p2b2)
                return p2b2.getReleasedForce();
            break;
        }
        return 0f;
    }
    /// <summary>
    /// True only when the addressed slot exists and reports a fresh press; a missing slot reads as
    /// not pressed instead of failing.
    /// </summary>
    public bool isButtonJustPressed(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1 && p1b1.isJustPressed())
                return true;
            if (2 == btn && null != p1b2 && p1b2.isJustPressed())
                return true;
            break;

        case 2:
            if (1 == btn && null != p2b1 && p2b1.isJustPressed())
                return true;
            if (2 == btn && null != p2b2 && p2b2.isJustPressed())
                return true;
            break;
        }
        return false;
    }
    public bool isButtonPressed(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1 && p1b1.isPressed())
                return true;
            if (2 == btn && null != p1b2 && p1b2.isPressed())
                return true;
            break;

        case 2:
            if (1 == btn && null != p2b1 && p2b1.isPressed())
                return true;
            if (2 == btn && null != p2b2 && p2b2.isPressed())
                return true;
            break;
        }
        return false;
    }
    public bool isButtonJustReleased(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1 && p1b1.isJustReleased())
                return true;
            if (2 == btn && null != p1b2 && p1b2.isJustReleased())
                return true;
            break;

        case 2:
            if (1 == btn && null != p2b1 && p2b1.isJustReleased())
                return true;
            if (2 == btn && null != p2b2 && p2b2.isJustReleased())
                return true;
            break;
        }
        return false;
    }
    /// <summary>
    /// An unknown player, an unknown button or an empty slot returns 0f, the same value a real
    /// button could report, so 0f alone does not show that the slot exists.
    /// </summary>
    public float getButtonPressedTime(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1)
                return p1b1.getPressedTime();
            if (2 == btn && null != p1b2)
                return p1b2.getPressedTime();
            break;

        case 2:
            if (1 == btn && null != p2b1)
                return p2b1.getPressedTime();
            if (2 == btn && null != p2b2)
                return p2b2.getPressedTime();
            break;
        }
        return 0f;
    }
    /// <summary>
    /// Presses the addressed button from code; an address with no assigned slot is ignored without
    /// any error.
    /// </summary>
    public void forcePress(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1)
                p1b1.forcePress();
            else if (2 == btn && null != p1b2)
                p1b2.forcePress();
            break;

        case 2:
            if (1 == btn && null != p2b1)
                p2b1.forcePress();
            else if (2 == btn && null != p2b2)
                p2b2.forcePress();
            break;
        }
    }
    /// <summary>
    /// Releases the addressed button from code, mirroring forcePress, with the same silent skip for
    /// unknown or empty slots.
    /// </summary>
    public void forceRelease(int plr, int btn)
    {
        switch(plr)
        {
        case 1:
            if (1 == btn && null != p1b1)
                p1b1.forceRelease();
            else if (2 == btn && null != p1b2)
                p1b2.forceRelease();
            break;

        case 2:
            if (1 == btn && null != p2b1)
                p2b1.forceRelease();
            else if (2 == btn && null != p2b2)
                p2b2.forceRelease();
            break;
        }
    }
}
