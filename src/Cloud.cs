/*
 * Scrolls a sprite horizontally at speed world units per scaled second. Once it leaves the given
 * camera's view, it is shifted back by one screen width plus its own width to re-enter from the
 * opposite side.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	public enum Direction
	{
		LeftToRight,
		RightToLeft,
	}

	public Camera layerCamera;
	public Direction movementSide;
	public float speed;

	
	// Update is called once per frame
	void Update ()
	{
		if(Direction.LeftToRight == movementSide)
		{
			gameObject.transform.Translate(new Vector3(speed * Time.deltaTime,0,0));
		}
		else
		{
			gameObject.transform.Translate(new Vector3(-speed * Time.deltaTime,0,0));
		}
	}
	
	
	void OnBecameInvisible ()
	{
		// if camera is null, ignore event
		if(false == (bool)(layerCamera))
		{
			return;
		}
		
		// if camera is correctly referenced
		Vector2 screenPos = layerCamera.WorldToScreenPoint(gameObject.transform.position);
		// A position still within the screen's width does not count as having left, so nothing
		// moves.
		if(0.0f < screenPos.x && screenPos.x < Screen.width)
		{
			return;
		}
		
		// check self sprite and screen bounds
		float screenSizeX = layerCamera.ScreenToWorldPoint(new Vector3(Screen.width,0)).x
							- layerCamera.ScreenToWorldPoint(new Vector3(0,0)).x;
		float spriteSizeX = gameObject.GetComponent<SpriteRenderer>().bounds.extents.x*2;
		if(Direction.LeftToRight == movementSide)
		{
			// E.g. a 10-unit-wide view and a 2-unit sprite move it 12 units back.
			gameObject.transform.Translate(new Vector3(-(screenSizeX + spriteSizeX),0,0));

		}
		else
		{
			gameObject.transform.Translate(new Vector3((screenSizeX + spriteSizeX),0,0));
		}
	}
}
