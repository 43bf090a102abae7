/*
 * Base for world-space tap buttons: each frame it tests new touches, or else a fresh mouse press,
 * against the sprite's area and calls the overridable clickEvent on a hit.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public Camera renderCamera;
	private SpriteRenderer sprite;

	// Use this for initialization
	void Start ()
	{
		sprite = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While any touch is present the mouse is not checked at all.
		if(0 < Input.touchCount)
		{
			onTouchDown_();
		}
		else if(true == Input.GetMouseButtonDown(0))
		{
			onMouseDown_();
		}
	}

	private void onTouchDown_()
	{
		for(int i=0; i<Input.touchCount; ++i)
		{
			Touch t = Input.GetTouch(i);
			if(t.phase == TouchPhase.Began)
			{
				Vector2 pos = renderCamera.ScreenToWorldPoint(t.position);
				Vector3[] area = spriteLocalToWorld();
				if(area[0].x < pos.x && pos.x < area[1].x
				   && area[0].y < pos.y && pos.y < area[1].y)
				{
					clickEvent();
				}
			}
		}
	}
	
	private void onMouseDown_()
	{
		Vector2 pos = renderCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3[] area = spriteLocalToWorld();
		if(area[0].x < pos.x && pos.x < area[1].x
		   && area[0].y < pos.y && pos.y < area[1].y)
		{
			clickEvent();
		}
	}

	private Vector3[] spriteLocalToWorld()
	{
		// The sprite's own bounds are shifted by the object's position only, so scale and rotation
		// are ignored, and the strict comparisons exclude the edges.
		Vector3 objPos = gameObject.transform.position;
		
		Vector3[] areaLocal = new Vector3[2];
		areaLocal[0] = sprite.sprite.bounds.min;
		areaLocal[1] = sprite.sprite.bounds.max;
		
		Vector3[] area = new Vector3[2];
		area[0] = objPos + areaLocal[0];
		area[1] = objPos + areaLocal[1];
		
		return area;
	}
	
	virtual protected void clickEvent()
	{
		
	}
}
