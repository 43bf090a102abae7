/*
 * Reports whether this object touched anything on another layer during the current frame, and lets
 * callers switch its colliders between solid and trigger. Physics callbacks stamp the frame
 * number, and Update clears the flag on any frame without a stamp. isColliding reports false while
 * collision is disabled.
 */
using UnityEngine;

public class Collidable : MonoBehaviour
{
	public bool isColliding_ = false;
	public int lastUpdateFrameCount_ = 0;
	private bool isCollisionEnabled_ = true;
	
	// Use this for initialization
	void Awake ()
	{
		changeCollidersState_(isCollisionEnabled_);
	}
	
	void OnCollisionEnter2D (Collision2D c)
	{
		// Contacts with objects on the same layer never count.
		if(c.gameObject.layer !=  gameObject.layer)
		{
			isColliding_ = true;
			lastUpdateFrameCount_ = Time.frameCount;
		}
	}
	
	void OnCollisionStay2D (Collision2D c)
	{
		if(c.gameObject.layer !=  gameObject.layer)
		{
			isColliding_ = true;
			lastUpdateFrameCount_ = Time.frameCount;
		}
	}
	
	void OnTriggerEnter2D (Collider2D c)
	{
		if(c.gameObject.layer !=  gameObject.layer)
		{
			isColliding_ = true;
			lastUpdateFrameCount_ = Time.frameCount;
		}
	}
	
	void OnTriggerStay2D (Collider2D c)
	{
		if(c.gameObject.layer !=  gameObject.layer)
		{
			isColliding_ = true;
			lastUpdateFrameCount_ = Time.frameCount;
		}
	}
	
	void Update()
	{
		if(Time.frameCount != lastUpdateFrameCount_)
		{
			isColliding_ = false;
		}
	}
	
	public bool isColliding()
	{
		if(false == isCollisionEnabled_)
		{
			return false;
		}
		return isColliding_;
	}
	
	public bool isCollisionEnabled()
	{
		return isCollisionEnabled_;
	}
	
	public void enable()
	{
		changeCollidersState_(true);
	}
	
	public void disable()
	{
		changeCollidersState_(false);
	}
	
	/// <summary>
	/// Disabling turns every collider into a trigger rather than removing it, so trigger callbacks
	/// keep updating the flag while isColliding masks it; Awake applies the initial enabled state.
	/// </summary>
	private void changeCollidersState_(bool state)
	{
		{
			Collider2D[] cols = gameObject.GetComponents<Collider2D>();
			for(int i=0; cols.Length>i; ++i)
			{
				cols[i].isTrigger = !state;
			}
		}
		{
			Collider2D[] cols = gameObject.GetComponents<BoxCollider2D>();
			for(int i=0; cols.Length>i; ++i)
			{
				cols[i].isTrigger = !state;
			}
		}
		{
			Collider2D[] cols = gameObject.GetComponents<CircleCollider2D>();
			for(int i=0; cols.Length>i; ++i)
			{
				cols[i].isTrigger = !state;
			}
		}
		
		isCollisionEnabled_ = state;
	}
}
