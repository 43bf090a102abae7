using UnityEngine;

/// <summary>
/// Reads one pointer through Hinter (the first touch, else the mouse) and, on release, calls the
/// direction of the larger axis of its move if the move is longer than threshold screen pixels.
/// </summary>
public class Swipable : MonoBehaviour
{
	public float threshold = 100.0f;

	private bool isPressed_ = false;
	private Vector2 startPosition_;

	// Update is called once per frame
	void Update ()
	{
		Hinter[] touches = Hinter.getHinters();
		Hinter hinter = (0 < touches.Length) ? touches[0] : new Hinter(Hinter.Type.Mouse, 0);

		if(Hinter.State.Active == hinter.state)
		{
			if(false == isPressed_)
			{
				isPressed_ = true;
				startPosition_ = hinter.position;
			}
			return;
		}

		if(false == isPressed_)
		{
			return;
		}
		isPressed_ = false;

		Vector2 move = hinter.position - startPosition_;
		if(threshold >= move.magnitude)
		{
			return;
		}

		if(Mathf.Abs(move.y) < Mathf.Abs(move.x))
		{
			if(0.0f > move.x)
			{
				onSwipeLeft();
			}
			else
			{
				onSwipeRight();
			}
		}
		else
		{
			if(0.0f < move.y)
			{
				onSwipeUp();
			}
			else
			{
				onSwipeDown();
			}
		}
	}

	// Subclasses override these, and the base does nothing.
	virtual protected void onSwipeUp()
	{
	}

	virtual protected void onSwipeDown()
	{
	}

	virtual protected void onSwipeLeft()
	{
	}

	virtual protected void onSwipeRight()
	{
	}
}
