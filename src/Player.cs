/*
 * Drives one ragdoll footballer each physics step from a single button, read through Controls at
 * the player and button index given to setControls, which must be called before the first
 * FixedUpdate. While an active body part touches something, holding the button starts a jump. The
 * jump pushes the body along its up axis for up to 0.2 seconds of hold, scaled down as the body
 * tilts. The same button switches both leg hinges on and decides which leg colliders are live.
 * With the button up and the body in contact, updateRotation rocks it between -20 and +20 degrees,
 * and the contact or jump state is passed to an attached PlayerAI if there is one.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public enum Side
    {
        faceLeft,
        faceRight
    };

    public enum TouchArea
    {
        left,
        right
    };

    public KeyCode actionKey;
    public TouchArea actionTouchArea;
    public float actionForce;

    public GameObject head;
    public GameObject body;
    public GameObject leftHand;
    public GameObject rightHand;
    public GameObject leftFoot;
    public GameObject rightFoot;

    public LegHinge mainLegHinge;
    public LegHinge secondaryLegHinge;

    public Collidable headCollider;
    public Collidable bodyCollider;
    public Collidable mainLegCollider;
    public Collidable secondaryLegCollider;
    public Collidable legBallCollider;
    public GameObject spaceSuitHelmetAccessory;
    /// <summary>
    /// Set while the button is held during contact; after contact ends it stays set only while the
    /// button stays down and the hold is under maxJumpTime_.
    /// </summary>
    private bool isJumping_ = false;
    /// <summary>
    /// Target tilt for updateRotation; hasAngleToReach says whether angleToReach is current, and
    /// clearing it makes the next resting step pick a fresh target from the sign of the body angle.
    /// </summary>
    private float angleToReach;
    private bool hasAngleToReach = false;
    public float angleSpeedFactor = 4.8f;
    /// <summary>
    /// Longest button hold, in the units getButtonPressedTime reports, during which jump force is
    /// still applied.
    /// </summary>
    private float maxJumpTime_ = 0.2f;
    private float defaultAngleToReach = 20.0f;

	private Controls controls_;
	private int playerIndex_;
	private int buttonIndex_;

    void Start()
    {
    }

    void FixedUpdate()
    {
        // Collision and Jump //
        bool isColliding =
            (
             (head.activeSelf && headCollider.isColliding())
             ||
             bodyCollider.isColliding()
             ||
             mainLegCollider.isColliding()
             ||
             secondaryLegCollider.isColliding()
             ||
             legBallCollider.isColliding()
            );

        // Contact is the only time the button can set or clear the jump latch; the head counts
        // toward contact only while its GameObject is active, see setHead.
        if (isColliding)
        {
            if (controls_.isButtonPressed(playerIndex_, buttonIndex_))
            {
                isJumping_ = true;
            }
            else
            {
                isJumping_ = false;
            }
        }

        // Once latched, force keeps flowing after contact ends for as long as the button stays
        // held and the hold time is below maxJumpTime_; releasing or holding too long drops the
        // latch.
        if (isJumping_)
        {
            
            if (controls_.isButtonPressed(playerIndex_, buttonIndex_))
            { 
                
                float buttonPressedTime = controls_.getButtonPressedTime(playerIndex_, buttonIndex_);

                if (maxJumpTime_ > buttonPressedTime)
                {
                    // Jump rotation
                    float bodyRotationZ = body.transform.rotation.eulerAngles.z;

                    // Euler z comes in 0..360; folding it into -180..180 makes the tilt tests
                    // below symmetric around upright.
                    while (bodyRotationZ > 180.0f)
                        bodyRotationZ -= 360.0f;

                    while (bodyRotationZ < -180.0f)
                        bodyRotationZ += 360.0f;

                    float tooMuchAngle = 70.0f;
                    float minAngle = 90.0f;
                    float minFactor = 0.2f;

                    float totalFactor = 1.0f;

                    // Force factor by tilt: 1 within 70 degrees either side, 0.2/1.2 ≈ 0.167 at 90
                    // or beyond, and linear between. At 80 degrees, x = (90 - 80)/(90 - 70) = 0.5,
                    // so totalFactor = (0.5 + 0.2)/1.2 ≈ 0.583; at 70 the middle formula gives
                    // exactly 1, so the bands join smoothly.
                    if (bodyRotationZ <= -minAngle ||
                        minAngle <= bodyRotationZ)
                    {
                        totalFactor = minFactor / (1.0f + minFactor);
                    }
                    else if (-tooMuchAngle <= bodyRotationZ &&
                             bodyRotationZ <= tooMuchAngle)
                    {
                        totalFactor = 1.0f;
                    }
                    else
                    {
                        float x = (minAngle - Mathf.Abs(bodyRotationZ)) / (minAngle - tooMuchAngle);

                        totalFactor = (x + minFactor) / (1.0f + minFactor);
                    }
                    
                    // Pushes along the body's current up direction, so a tilted body jumps
                    // sideways; inside FixedUpdate Time.deltaTime equals the fixed step.
                    body.GetComponent<Rigidbody2D>().AddForce(
                        body.transform.up
                        * actionForce * totalFactor
                        * Time.deltaTime);
                }
                else
                {
                    isJumping_ = false;
                }
            }
            else
            {
                isJumping_ = false;
            }
        }

        // The hinges follow the raw button state on every step, independent of the jump latch, so
        // the legs also move while airborne.
        if (controls_.isButtonPressed(playerIndex_, buttonIndex_))
        {
            mainLegHinge.setActive();
            secondaryLegHinge.setActive();
        }
        else
        {
            mainLegHinge.setInactive();
            secondaryLegHinge.setInactive();
        }

        // While either hinge is motorized the two straight leg colliders are used; otherwise they
        // are swapped for the single round leg-ball collider.
        if (mainLegHinge.isMotorized() ||
            secondaryLegHinge.isMotorized())
        {
            changeLegBallColliders(false);        
        }
        else
        {
            changeLegBallColliders(true);        
        }

        // Contact outranks jumping, so a player that is both touching and latched is reported as
        // colliding; ragdolling means neither.
        PlayerAI playerAI = this.gameObject.GetComponent<PlayerAI>();
        if (null != playerAI)
        {
            if (isColliding)
            {
                playerAI.setState(PlayerAI.State.colliding);            
            }
            else if (isJumping_)
            {
                playerAI.setState(PlayerAI.State.jumping);            
            }
            else
            {
                playerAI.setState(PlayerAI.State.ragdolling);            
            }
        }

        // Rotation //
        bool areLegsActive = false;
        // Legs count as active from the button alone; updateRotation only steers when they are
        // inactive and the body is in contact.
        if (controls_.isButtonPressed(playerIndex_, buttonIndex_))
        {
            areLegsActive = true;
        }

        updateRotation(areLegsActive, isColliding);
    }

    /// <summary>
    /// True if any touch that is moving or held still lies strictly inside the requested half of
    /// the screen; a touch exactly on the centre line, at x = 0 or at the right edge matches
    /// neither half.
    /// </summary>
    bool isTouchAreaPressed(TouchArea ta)
    {
        for (int i=0; i<Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Moved ||
                Input.GetTouch(i).phase == TouchPhase.Stationary)
            {
                Vector2 pos = Input.GetTouch(i).position;
                if (ta == TouchArea.left &&
                    0.0f < pos.x && pos.x < Screen.width/2.0f)
                {
                    return true;
                }
                else if (ta == TouchArea.right &&
                         Screen.width/2.0f < pos.x && pos.x < Screen.width)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same screen halves as isTouchAreaPressed, but it only looks at touches that began this
    /// frame.
    /// </summary>
    bool isTouchAreaStarted(TouchArea ta)
    {
        for (int i=0; i<Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Vector2 pos = Input.GetTouch(i).position;
                if (ta == TouchArea.left &&
                    0.0f < pos.x && pos.x < Screen.width/2.0f)
                {
                    return true;
                }
                else if (ta == TouchArea.right &&
                         Screen.width/2.0f < pos.x && pos.x < Screen.width)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps one collider set live: true enables the leg ball and disables both straight legs,
    /// false does the reverse.
    /// </summary>
    void changeLegBallColliders(bool roundColliderUp)
    {
        if (roundColliderUp)
        {
            mainLegCollider.disable();
            secondaryLegCollider.disable();
            legBallCollider.enable();
        }
        else
        {
            mainLegCollider.enable();
            secondaryLegCollider.enable();
            legBallCollider.disable();
        }
    }

    /// <summary>
    /// Rocks a resting body toward angleToReach with Rigidbody2D.MoveRotation; any step with the
    /// legs active or without contact drops the current target.
    /// </summary>
    void updateRotation(bool areLegsActive, bool isColliding)
    {
        if (!areLegsActive && isColliding)
		{
            float drz = body.GetComponent<Rigidbody2D>().rotation;
            
            while (drz > 180.0f)
                drz -= 360.0f;
    
            while (drz < -180.0f)
                drz += 360.0f;
    
            // A new target lies on the opposite side of upright: a tilt of 0 or more aims at -20,
            // a negative tilt aims at +20, so each target that is reached makes the next one swing
            // back.
            if (!hasAngleToReach)
            {
                if (0.0f <= drz)
                {
                    angleToReach = -defaultAngleToReach;
                    hasAngleToReach = true;
                }
                else if (-0.0f >= drz)
                {
                    angleToReach = defaultAngleToReach;
                    hasAngleToReach = true;
                }
            }
            
            float desiredAngle = 0.0f;
            if (hasAngleToReach)
            {
                float drz_;
                // desiredAngle is the signed gap to the target, with drz shifted by whole turns
                // onto the side the target is approached from. With drz = 10 and target -20, drz_
                // stays 10 and desiredAngle = -30, a turn in the negative direction.
                if (0.0f <= angleToReach)
                {
                    drz_ = drz;
                    while (angleToReach < drz_)
                        drz_ -= 360.0f;
                    
                    desiredAngle = Mathf.Abs(drz_ - angleToReach);
                }
                else
                {
                    drz_ = drz;
                    while (angleToReach > drz_)
                        drz_ += 360.0f;
                    
                    desiredAngle = -Mathf.Abs(drz_ - angleToReach); 
                }
    
                // The target counts as reached when it is within 5 degrees, or when the body has
                // already tilted past it on the same side of upright, e.g. drz = -25 with target
                // -20.
                if (Mathf.Abs(desiredAngle) < 5.0f ||
                        Mathf.Abs(angleToReach) < Mathf.Abs(drz) &&
                        (0.0f > angleToReach && 0.0f > drz ||
                         0.0f <= angleToReach && 0.0f <= drz))
                {
                    hasAngleToReach = false;
                }
                else
                {		
                    // gfactor is 1 under standard gravity and scales the turn rate with the
                    // scene's gravity. With desiredAngle -30, angleSpeedFactor 4.8 and a 0.02 s
                    // step, the body turns -2.88 degrees this step.
                    float g = 9.81f;
                    float gfactor = Mathf.Abs(Physics2D.gravity.y) / g;

                    body.GetComponent<Rigidbody2D>().MoveRotation(drz + desiredAngle * angleSpeedFactor * gfactor * Time.fixedDeltaTime);

                }
            }
        }
        else
        {
            hasAngleToReach = false;
        }
    }
    
    /// <summary>
    /// Copies the team's sprites onto each body part; the head is chosen at random from team.heads,
    /// and Random.Range's exclusive upper bound keeps every index reachable.
    /// </summary>
    public void setTeam(TeamConfig.Team team)
    {    	
		head.GetComponent<SpriteRenderer>().sprite            = team.heads[Random.Range(0, team.heads.Length)];
		body.GetComponent<SpriteRenderer>().sprite            = team.body;
		leftHand.GetComponent<SpriteRenderer>().sprite        = team.leftHand;
		rightHand.GetComponent<SpriteRenderer>().sprite       = team.rightHand;
		leftFoot.GetComponent<SpriteRenderer>().sprite        = team.leftFoot;
		rightFoot.GetComponent<SpriteRenderer>().sprite       = team.rightFoot;
    }

    public void setActionKeys(KeyCode kc, TouchArea ta)
    {    	
    	actionKey = kc;
    	actionTouchArea = ta;
    }
    
    /// <summary>
    /// Sets the first rocking target toward the facing side and mirrors the direct children so
    /// their x scale is positive when facing left and negative when facing right. Children already
    /// on that sign are left alone, so repeated calls have no further effect.
    /// </summary>
    public void setSide(Side s)
    {
        if (s == Side.faceLeft)
        {
            angleToReach = -Mathf.Abs(defaultAngleToReach);
            this.hasAngleToReach = true;

            foreach (Transform child in this.gameObject.transform)
            {
                if (0.0f > child.localScale.x)
                {
                    child.localScale = new Vector3(-child.localScale.x, child.localScale.y, child.localScale.z);
                }
            }
        }
        else if (s == Side.faceRight)
        {
            angleToReach = Mathf.Abs(defaultAngleToReach);
            this.hasAngleToReach = true;

            foreach (Transform child in this.gameObject.transform)
            {
                if (0.0f < child.localScale.x)
                {
                    child.localScale = new Vector3(-child.localScale.x, child.localScale.y, child.localScale.z);
                }
            }
        }
    }
    
    /// <summary>
    /// Both modes use the same main hinge settings; acrobatics raises the jump force from 370000 to
    /// 430000 and gives the secondary hinge a -70 limit instead of -20 and a motor force of 700
    /// instead of 400.
    /// </summary>
    public void setAcrobatics(bool enable)
    {
        if (enable)
        {
            actionForce = 430000.0f;
            
            mainLegHinge.minAngle = 0.0f;
            mainLegHinge.maxAngle = 80.0f;
            mainLegHinge.motorForce = 650.0f;
            mainLegHinge.reverseMotorForce = 350.0f;
            
            secondaryLegHinge.minAngle = 0.0f;
            secondaryLegHinge.maxAngle = -70.0f;
            secondaryLegHinge.motorForce = 700.0f;
            secondaryLegHinge.reverseMotorForce = 400.0f;
        }
        else
        {
            actionForce = 370000.0f;
            
            mainLegHinge.minAngle = 0.0f;
            mainLegHinge.maxAngle = 80.0f;
            mainLegHinge.motorForce = 650.0f;
            mainLegHinge.reverseMotorForce = 350.0f;
            
            secondaryLegHinge.minAngle = 0.0f;
            secondaryLegHinge.maxAngle = -20.0f;
            secondaryLegHinge.motorForce = 400.0f;
            secondaryLegHinge.reverseMotorForce = 400.0f;            
        }
    }
    
    /// <summary>
    /// The index pair picks which button of ctrl drives jumps, leg hinges and rotation in
    /// FixedUpdate.
    /// </summary>
    public void setControls(Controls ctrl, int plrIdx, int btnIdx)
    {
    	controls_ = ctrl;
    	playerIndex_ = plrIdx;
    	buttonIndex_ = btnIdx;
    }

    /// <summary>
    /// While the head is hidden, FixedUpdate no longer counts it as contact.
    /// </summary>
    public void setHead(bool state)
    {
        head.SetActive(state);
    }

    public void hideAccessories()
    {
        spaceSuitHelmetAccessory.SetActive(false);
    }

    public void showSpaceSuitHelmetAccessory()
    {
        spaceSuitHelmetAccessory.SetActive(true);
    }
}
