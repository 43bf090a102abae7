/*
 * Turns mouse, touch or keyboard input over a box collider into a five-state button that other
 * scripts poll: normal, justPressed, pressed, justReleased, released. Update first advances the
 * previous frame's state, swapping the sprite and accumulating hold time. It then reads input to
 * set the next transition, so each just-state stays visible until the following Update.
 * getReleasedForce turns hold time into a ratio of maxTime, and forcePress holds the button down
 * without input.
 */
using UnityEngine;

public class ControlButton : MonoBehaviour
{
	public Camera renderCamera;
	public Sprite normalSprite;
	public Sprite activeSprite;
	
	private Sprite actSprite_;
	
	public KeyCode key;

	public float maxTime = 0.05f;
	private float pressedTime_ = 0;
	
	
	enum State
	{
		normal,
		justPressed,
		pressed,
		justReleased,
		released
	}
	private State state_ = State.normal;

	// force (if true, button state in pressed)
	private bool forcePressed_ = false;
	
	
	// Use this for initialization
	void Start ()
	{
		if(false == (bool)normalSprite)
		{
			// save first sprite to normalSprite
			normalSprite = getRenderedSprite_();
		}
		if(false == (bool)activeSprite)
		{
			// if activeSprite is null, set normalSprite
			activeSprite = normalSprite;
		}
		setRenderedSprite_(normalSprite);
		
		// This floor keeps getReleasedForce from dividing by zero or a near-zero value.
		if(0.001f > maxTime)
		{
			maxTime = 0.001f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// maintain state
		if(State.normal == state_)
		{
			pressedTime_ = 0;
		}
		else if(State.justPressed == state_)
		{
			state_ = State.pressed;
			setRenderedSprite_(activeSprite);
			pressedTime_ += Time.deltaTime;
		}
		else if(State.pressed == state_)
		{
			pressedTime_ += Time.deltaTime;
		}
		else if(State.justReleased == state_)
		{
			state_ = State.released;
			setRenderedSprite_(normalSprite);
		}
		else if(State.released == state_)
		{
			// do nothing
		}
		
		if(false == forcePressed_)
		{
			// && binds tighter than ||: the key alone presses the button, while the area test,
			// including touches, only runs when mouse button 0 reads as held.
			if(Input.GetMouseButton(0) && true == checkMouseDown_()
			   || Input.GetKey(key) == true)
			{
				if(State.normal == state_)
				{
					state_ = State.justPressed;
				}
			}
			else
			{
				if(State.pressed == state_)
				{
					state_ = State.justReleased;
				}
				else if(State.released == state_)
				{
					// A released button returns to normal only once input is absent, so input must
					// stop before the button can be pressed again.
					state_ = State.normal;
				}
			}
		}
		
		// While forced, input is ignored: normal is pushed to justPressed and pressed is held,
		// while a button already in released stays there until forceRelease.
		if(true == forcePressed_ && State.normal == state_)
		{
			state_ = State.justPressed;
		}
	}
	
	public bool isJustPressed()
	{
		return State.justPressed == state_;
	}
	
	public bool isPressed()
	{
		return (State.justPressed == state_ || State.pressed == state_);
	}
	
	public bool isJustReleased()
	{
		return State.justReleased == state_;
	}
	
	public float getReleasedForce()
	{
		if(false == this.isJustReleased())
		{
			return 0.0f;
		}
		
		// The ratio is not clamped, e.g. a 0.1 s hold with maxTime 0.05 returns 2.0.
		return pressedTime_ / maxTime;
	}
	
	public float getPressedTime()
	{
		if(false == this.isPressed())
		{
			return 0.0f;
		}
		
		return pressedTime_;
	}
	
	private bool checkMouseDown_()
	{
		// check mouse position
		Vector3[] area = spriteLocalToWorld_();
		
		Vector2 pos = renderCamera.ScreenToWorldPoint(Input.mousePosition);
		if(area[0].x < pos.x && pos.x < area[1].x
		   && area[0].y < pos.y && pos.y < area[1].y)
		{
			return true;
		}

		// check all touch position
		for(int i=0; i<Input.touchCount; ++i)
		{
			Vector2 p = renderCamera.ScreenToWorldPoint(Input.GetTouch(i).position);
			if(area[0].x < p.x && p.x < area[1].x
			   && area[0].y < p.y && p.y < area[1].y)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private Vector3[] spriteLocalToWorld_()
	{
		// With no sprite shown or no BoxCollider2D, a far-off 900–1000 area is returned so hit
		// tests almost never succeed.
		if(false == (bool)actSprite_)
		{
			Vector3[] area = new Vector3[2];
			area[0] = new Vector3(900.0f, 900.0f);
			area[1] = new Vector3(1000.0f, 1000.0f);
			return area;
		}
		
		Vector3 objPos = gameObject.transform.position;
		
		BoxCollider2D boxCollider = gameObject.GetComponent<BoxCollider2D>();

		if(false == (bool)boxCollider)
		{
			// take invalid area
			Vector3[] area = new Vector3[2];
			area[0] = new Vector3(900.0f, 900.0f);
			area[1] = new Vector3(1000.0f, 1000.0f);
			return area;
		}
		
		Vector3[] areaLocal = new Vector3[2];
		// The area is the collider size centred on the object's position; collider offset, scale
		// and rotation are not applied.
		areaLocal[0] = new Vector3(-boxCollider.size.x/2.0f, -boxCollider.size.y/2.0f, 0.0f);
		areaLocal[1] = new Vector3( boxCollider.size.x/2.0f,  boxCollider.size.y/2.0f, 0.0f);
		
		Vector3[] areaWorld = new Vector3[2];
		areaWorld[0] = objPos + areaLocal[0];
		areaWorld[1] = objPos + areaLocal[1];
		
		return areaWorld;
	}
	
	
	public void forcePress()
	{
		forcePressed_ = true;
	}
	
	public void forceRelease()
	{
		forcePressed_ = false;
	}
	
	private Sprite getRenderedSprite_()
	{
		SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();
		if(false == (bool)spriteRenderer)
		{
			return null;
		}
		
		return spriteRenderer.sprite;
	}
	
	private void setRenderedSprite_(Sprite s)
	{
		SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();
		if(false == (bool)spriteRenderer)
		{
			return;
		}
		
		if((bool)s)
		{
			spriteRenderer.sprite = s;
		}
		else
		{
			// A null sprite shows activeSprite but leaves actSprite_ null, which turns off hit
			// testing.
			spriteRenderer.sprite = activeSprite;
		}
		actSprite_ = s;
	}
}
