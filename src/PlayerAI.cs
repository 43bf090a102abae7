/*
 * Computer opponent that decides each frame whether to hold the player's button and for how long,
 * then presses or releases it through Controls using the index pair from setControls.
 * chooseAction_ takes a snapshot of body, head, left foot and ball positions in a ChoiceParams and
 * tries a fixed priority list of heuristics, several of them random via maybe; the first that
 * fires chooses jump and sets maxFeetUpTime_, the hold length. executeAction_ holds the button
 * until that time passes and keeps decisions frozen for 0.2 seconds more. setPlayer, setBall and
 * setControls must be called before the first Update; Player reports its contact state through
 * setState.
 */
using UnityEngine;
using System;

public class PlayerAI : MonoBehaviour
{
    /// <summary>
    /// Snapshot for one decision, in world units; plrAng is the body tilt in degrees folded into
    /// -180..180, and the two dist vectors hold absolute per-axis gaps.
    /// </summary>
    class ChoiceParams
    {
        public float unit;
        public Vector2 plrUp;
        public Vector2 plrPos;
        public float plrAng;
        public Vector2 ballPos;
        public Vector2 ballVel;
        public Vector2 headPos;
        public Vector2 ballDistToHead;
        public Vector2 feetPos;
        public Vector2 ballDistToFeet;
        public float leftBound;
        public float rightBound;
    };
    
    enum Action
    {
        doNothing,
        jump
    };

    public enum State
    {
        ragdolling,
        colliding,
        jumping
    };

    private Player player_;
    private GameObject ballGameObject_;
	private Action action_;
	private float actionTime_;

	/// <summary>
	/// Last contact state reported by Player.FixedUpdate; only the two advance heuristics read it.
	/// </summary>
	private State state_;

	/// <summary>
	/// Ball x range in which the AI acts; leftBound_ also marks the own-goal end for
	/// couldGetOutOfOwnGoal_.
	/// </summary>
	private float leftBound_ = -7.0f;
    private float rightBound_ = 7.0f;

	/// <summary>
	/// Seconds spent in the current press plus its cool-down; advanced only while areFeetUp_ is
	/// set.
	/// </summary>
	private float feetUpTime_;
	private bool areFeetUp_;
    /// <summary>
    /// Hold length for the current press, rewritten by every jump decision.
    /// </summary>
    private float maxFeetUpTime_ = 1.0f;

	private Controls controls_;
	private int playerIndex_;
	private int buttonIndex_;

    void Update() 
    {
		actionTime_ += Time.deltaTime;
        
        if (areFeetUp_)
        {
            feetUpTime_ += Time.deltaTime;
        }

        // Comparing with the previous action restarts actionTime_ whenever the choice switches
        // between jump and doNothing.
        Action actionChosen = action_;

        action_ = chooseAction_();
        
        if(actionChosen != action_)
        {
			actionTime_ = 0.0f;
        }

		executeAction_();
	}
    
    public void setPlayer(Player p)
    {
    	player_ = p;
    }
    
    public void setBall(GameObject b)
    {
    	ballGameObject_ = b;
    }

    public void setState(State s)
    {
        state_ = s;
    }
    
    public void setControls(Controls ctrl, int plrIdx, int btnIdx)
    {
    	controls_ = ctrl;
    	playerIndex_ = plrIdx;
    	buttonIndex_ = btnIdx;
    }
    
    private Action chooseAction_()
    {
        ChoiceParams cp = new ChoiceParams();
        
        cp.unit = 1.0f;
        cp.plrUp = new Vector2(player_.body.transform.up.x, player_.body.transform.up.y);
        cp.plrPos = new Vector2(player_.body.transform.position.x, player_.body.transform.position.y);
        cp.plrAng = player_.body.transform.eulerAngles.z;
        
        // Folds the tilt into (-180, 180) so the angle windows in the heuristics are symmetric
        // around upright.
        while (180.0f <= cp.plrAng)
        {
            cp.plrAng -= 360.0f;
        }
        while (-180.0f >= cp.plrAng)
        {
            cp.plrAng += 360.0f;
        }

        cp.ballPos = new Vector2(ballGameObject_.transform.position.x, ballGameObject_.transform.position.y);
        cp.ballVel = ballGameObject_.GetComponent<Rigidbody2D>().velocity;

        cp.headPos = new Vector2(player_.head.transform.position.x, player_.head.transform.position.y);
        cp.ballDistToHead = new Vector2(Mathf.Abs(cp.headPos.x - cp.ballPos.x), Mathf.Abs(cp.headPos.y - cp.ballPos.y));
        cp.feetPos = new Vector2(player_.leftFoot.transform.position.x, player_.leftFoot.transform.position.y);
        cp.ballDistToFeet = new Vector2(Mathf.Abs(cp.feetPos.x - cp.ballPos.x), Mathf.Abs(cp.feetPos.y - cp.ballPos.y));

        cp.leftBound = leftBound_;
        cp.rightBound = rightBound_;

        // Hold times get fresh jitter on each decision: factor falls in 0.075..0.125 s, feetFactor
        // in 0.16..0.24 s and jumpFactor in 0.325..0.475 s.
        float factor = 0.1f   + UnityEngine.Random.Range(-0.025f, 0.025f);
        float feetFactor = 0.2f   + UnityEngine.Random.Range(-0.04f, 0.04f);
        float jumpFactor = 0.4f   + UnityEngine.Random.Range(-0.075f, 0.075f);


        // With the ball outside -7..7 the AI chooses doNothing, and the button is released.
        if (leftBound_ > cp.ballPos.x ||
            cp.ballPos.x > rightBound_)
        {
            return Action.doNothing;
        }
        
        // During a press and its cool-down the current action is kept, so no heuristic runs until
        // executeAction_ clears areFeetUp_.
        if (areFeetUp_)
        {
            return action_;
        }

        // Heuristics run in priority order and the first match wins; the goal-line save comes
        // first and the near-random fallback comes last.
        if(couldSaveBallFromScoring_(cp))
        {
            maxFeetUpTime_ = jumpFactor;
            return Action.jump;
        }
        else if(couldDirectlyShoot_(cp))
        {
            maxFeetUpTime_ = feetFactor;
            return Action.jump;
        }
        else if(couldDirectlyHeadHitBecauseOfIntersection_(cp))
        {
            maxFeetUpTime_ = jumpFactor;
            return Action.jump;
        }
        else if(couldGetOutOfOwnGoal_(cp))
        {
            maxFeetUpTime_ = jumpFactor;
            return Action.jump;
        }
        else if(couldDirectlyShootInBadConditions_(cp))
        {
            maxFeetUpTime_ = feetFactor;
            return Action.jump;
        }
        else if(couldGoAroundBall_(cp))
        {
            maxFeetUpTime_ = jumpFactor;
            return Action.jump;
        }
        else if(couldAdvanceMoreTowardsBall_(cp))
        {
            maxFeetUpTime_ = jumpFactor;
            return Action.jump;
        }
        else if(couldAdvanceTowardsBall_(cp))
        {
            maxFeetUpTime_ = factor;
            return Action.jump;
        }
        else if (couldDoAnything_(cp))
        {
            maxFeetUpTime_ = feetFactor;
            return Action.jump;     
        }
        else
        {
            return Action.doNothing;
        }
    }
    
    /// <summary>
    /// Close kick: the ball must be to the right of the body and within 0.9 of the left foot, with
    /// the body within 25 degrees of upright. Atan yields -90..90, so after subtracting 90 the
    /// angle lies in -180..0; the 75 bound never applies, and the test keeps feet-to-ball slopes
    /// steeper than -15 degrees.
    /// </summary>
    private bool couldDirectlyShoot_(ChoiceParams cp)
    {
        if (cp.ballPos.x < cp.plrPos.x)
            return false;

        float pbAngInDeg = Mathf.Atan((cp.ballPos.y - cp.feetPos.y) / (cp.ballPos.x - cp.feetPos.x)) * (float) (180.0f / Mathf.PI);
        pbAngInDeg -= 90.0f;

        float distPlrBal = Vector2.Distance(cp.feetPos, cp.ballPos);
        float maxDistPlrBall = 0.9f;

        float maxPbAng = 75.0f;
        float minPbAng = -105.0f;

        float plrAngle = cp.plrAng;

        if (minPbAng < pbAngInDeg && pbAngInDeg < maxPbAng
            && distPlrBal < maxDistPlrBall 
            && -25.0f < plrAngle && plrAngle < 25.0f)
        {
            // On the negative x half the kick is always taken; elsewhere maybe(2) passes about 31%
            // of the time.
            if (0.0f > cp.ballPos.x)
            {
                return true;
            }
            else
            {
                return maybe(2);
            }
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Looser form of couldDirectlyShoot_, with reach 1.0 and tilt within 80 degrees, that fires
    /// only through maybe(25), about 2.5% per call.
    /// </summary>
    private bool couldDirectlyShootInBadConditions_(ChoiceParams cp)
    {
        if (cp.ballPos.x < cp.plrPos.x)
            return false;

        float pbAngInDeg = Mathf.Atan((cp.ballPos.y - cp.feetPos.y) / (cp.ballPos.x - cp.feetPos.x)) * (float) (180.0f / Mathf.PI);
        pbAngInDeg -= 90.0f;

        float distPlrBal = Vector2.Distance(cp.feetPos, cp.ballPos);
        float maxDistPlrBall = 1.00f;

        float maxPbAng = 75.0f;
        float minPbAng = -105.0f;

        float plrAngle = cp.plrAng;

        if (minPbAng < pbAngInDeg && pbAngInDeg < maxPbAng
            && distPlrBal < maxDistPlrBall 
            && -80.0f < plrAngle && plrAngle < 80.0f)
        {
            return maybe(25);
        }
        else
        {
            return false;
        }

    }
    
    /// <summary>
    /// Jumps when the ball, moving straight along its velocity, and a 2.4-unit head reach along the
    /// body's up axis would reach the crossing of the body-head line and the ball path at nearly
    /// the same rate, within 5%, with both under 4 units away. Applies only to a ball on the right
    /// and a tilt of -80..20 degrees.
    /// </summary>
    private bool couldDirectlyHeadHitBecauseOfIntersection_(ChoiceParams cp)
    {
        if (cp.ballPos.x < cp.plrPos.x)
            return false;

        if (20.0f < cp.plrAng || cp.plrAng < -80.0f)
        {
            return false;
        }

        Vector2 iPoint;

        // Any exception from the intersection helper is taken as no chance.
        try
        {
            iPoint = Util.Math.getLineIntersectionPoint(cp.plrPos, cp.headPos, cp.ballPos, cp.ballPos + cp.ballVel);
        }
        catch (Exception)
        {
            return false;
        }

        // A crossing point below the head is ignored.
        if (cp.headPos.y > iPoint.y)
        {
            return false;
        }

        Vector2 headOffset = 2.4f * cp.plrUp;

        float dballball  = Vector2.Distance(cp.ballPos, cp.ballPos + cp.ballVel);
        float dheadhead  = Vector2.Distance(cp.headPos, cp.headPos + headOffset);
        float dballinted = Vector2.Distance(cp.ballPos, iPoint);
        float dheadinted = Vector2.Distance(cp.headPos, iPoint);

        // Compares the ball's one-second travel with a fixed 2.4-unit head reach, each per unit of
        // its own distance to the point. A ball at 3 units/s, 2 units away, gives 1.5; a head 2
        // units away gives 1.2, which is outside the band.
        float factor1 = dballball / dballinted;
        float factor2 = dheadhead / dheadinted;

        float errorCoeff = 0.05f;
        float maxDist = 4.0f;

        if (factor1 - factor1 * errorCoeff < factor2 && factor2 < factor1 + factor1 * errorCoeff
           && maxDist > dheadinted && maxDist > dballinted)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Goal-line save: the ball must move left faster than 1.5 units per second and the tilt must
    /// lie in -30..60. It uses the same timing test as the head hit, but from the body centre along
    /// its up axis, with a 10% band and a 10-unit range.
    /// </summary>
    private bool couldSaveBallFromScoring_(ChoiceParams cp)
    {
        if (-1.5f <= cp.ballVel.x)
            return false;

        if (-30.0f > cp.plrAng || cp.plrAng > 60.0f)
        {
            return false;
        }

        Vector2 iPoint;
        try
        {
            iPoint = Util.Math.getLineIntersectionPoint(cp.plrPos, cp.plrPos + cp.plrUp, cp.ballPos, cp.ballPos + cp.ballVel);
        }
        catch (Exception)
        {
            return false;
        }

        if (cp.plrPos.y > iPoint.y)
        {
            return false;
        }
        
        Vector2 headOffset = 2.4f * cp.plrUp;

        float dballball  = Vector2.Distance(cp.ballPos, cp.ballPos + cp.ballVel);
        float dheadhead  = Vector2.Distance(cp.plrPos, cp.plrPos + headOffset);
        float dballinted = Vector2.Distance(cp.ballPos, iPoint);
        float dheadinted = Vector2.Distance(cp.plrPos, iPoint);

        float factor1 = dballball / dballinted;
        float factor2 = dheadhead / dheadinted;

        float errorCoeff = 0.1f;
        float offset = 10.0f;

        if (factor1 - factor1 * errorCoeff < factor2 && factor2 < factor1 + factor1 * errorCoeff
           && offset > dheadinted && offset > dballinted)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Applies only when the player is at or left of leftBound and the ball is to its right. With a
    /// tilt between -85 and -5 degrees maybe(2) fires about 31% of the time; otherwise maybe(60)
    /// fires about 1%.
    /// </summary>
    private bool couldGetOutOfOwnGoal_(ChoiceParams cp)
    {
        if (cp.leftBound < cp.plrPos.x)
            return false;

        if (cp.ballPos.x < cp.plrPos.x)
            return false;
        
        if (-5.0f > cp.plrAng && cp.plrAng > -85.0f)
        {
            return maybe(2);
        }
        else
        {
            return maybe(60);
        }
    }
    
    /// <summary>
    /// Jumps whenever the ball is at least 0.6 units left of the body and the body leans 15..65
    /// degrees; no randomness is involved.
    /// </summary>
    private bool couldGoAroundBall_(ChoiceParams cp)
    {
        if (cp.ballPos.x > cp.plrPos.x)
        {
            return false;
        }

        if (cp.ballPos.x + 0.6f > cp.plrPos.x)
        {
            return false;
        }
        
        float plrAng = cp.plrAng;

        const float minPlrAngle = 15.0f;
        const float maxPlrAngle = 65.0f;

       if (minPlrAngle < plrAng && plrAng < maxPlrAngle)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Requires contact, a ball on the right, a tilt of -70..-15 and a distance under 4. maybe(6)
    /// gives about 10% on the negative x half and maybe(30) about 2% elsewhere.
    /// </summary>
    private bool couldAdvanceTowardsBall_(ChoiceParams cp)
    {
        if (state_ != State.colliding)
            return false;

        if (cp.ballPos.x < cp.plrPos.x)
        {
            return false;
        }

        float plrAngle = cp.plrAng;

        const float minPlrAngle = -70.0f;
        const float maxPlrAngle = -15.0f;

        if (minPlrAngle > plrAngle || plrAngle > maxPlrAngle)
        {
            return false;
        }

        float distPlrBal = Vector2.Distance(cp.plrPos, cp.ballPos);
        float maxDistPlrBall = 4.0f;

        if (maxDistPlrBall > distPlrBal)
        {
            if (0.0f > cp.ballPos.x)
            {
                return maybe(6);
            }
            else
            {
                return maybe(30);
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same gate as couldAdvanceTowardsBall_ but for distances strictly between 4 and 8; maybe(15)
    /// gives about 4% on the negative x half and maybe(60) about 1% elsewhere.
    /// </summary>
    private bool couldAdvanceMoreTowardsBall_(ChoiceParams cp)
    {
        if (state_ != State.colliding)
            return false;

        if (cp.ballPos.x < cp.plrPos.x)
        {
            return false;
        }

        float plrAngle = cp.plrAng;

        const float minPlrAngle = -70.0f;
        const float maxPlrAngle = -15.0f;

        if (minPlrAngle > plrAngle || plrAngle > maxPlrAngle)
        {
            return false;
        }

        float distPlrBal = Vector2.Distance(cp.plrPos, cp.ballPos);

        if (distPlrBal < 8.0f && distPlrBal > 4.0f)
        {
            if (0.0f > cp.ballPos.x)
            {
                return maybe(15);
            }
            else
            {
                return maybe(60);
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Fallback with tiny odds per frame: maybe(270) gives about 0.23% for a positive tilt and
    /// maybe(360) about 0.17% otherwise.
    /// </summary>
    private bool couldDoAnything_(ChoiceParams cp)
    {
        if (0.0f < cp.plrAng)
        {
            return maybe(270);
        }
        else
        {
            return maybe(360);
        }
    }

    /// <summary>
    /// Runs after chooseAction_ on each frame. Once the hold passes maxFeetUpTime_ the button is
    /// released, but areFeetUp_ stays set for another 0.2 s and keeps decisions frozen; with a 0.4
    /// s hold the button is pressed until 0.4 and decisions resume after 0.6.
    /// </summary>
    private void executeAction_()
    {
        if (maxFeetUpTime_ < feetUpTime_)
        {
			controls_.forceRelease(playerIndex_, buttonIndex_);
            
            if(maxFeetUpTime_ + 0.2f < feetUpTime_)
			{
				areFeetUp_ = false;
				feetUpTime_ = 0.0f;
			}
		}
        else if (action_ == Action.doNothing)
        {
			// Releasing here ends any press at once and skips the cool-down.
			controls_.forceRelease(playerIndex_, buttonIndex_);
			
			areFeetUp_ = false;
			feetUpTime_ = 0.0f;
        }
        else if (action_ == Action.jump)
        {
			controls_.forcePress(playerIndex_, buttonIndex_);
			
			// The hold timer restarts only when a new press begins, not on each frame that keeps
			// jump.
			if (!areFeetUp_)
			{
				feetUpTime_ = 0.0f;
			}
			
			areFeetUp_ = true;
		}
    }

    /// <summary>
    /// True when the whole part of f = factor*0.8 equals the whole part of r*f, with r uniform in
    /// 0..2, so the chance is about 1/(2f) for large factors. For maybe(2), f = 1.6 and r*1.6 must
    /// land in [1, 2), i.e. r in [0.625, 1.25): about 31%.
    /// </summary>
    private bool maybe(int factor)
    {
        float f = factor * 0.8f;

        return (int) f == (int) (UnityEngine.Random.Range(0.0f, 2.0f) * f);
    }
}
