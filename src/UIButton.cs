using UnityEngine;

/// <summary>
/// Sprite button driven by the pointers (Hinter): active while a pressed pointer lies strictly
/// inside the sprite bounds around the object, as in Button. Subclasses act on the change.
/// </summary>
public class UIButton : MonoBehaviour
{
	public Camera renderCamera;
	private SpriteRenderer sprite;
	private Hinter.State state_ = Hinter.State.Normal;

	// Use this for initialization
	void Start ()
	{
		sprite = gameObject.GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update ()
	{
		// The mouse (left button) and every touch are read each frame.
		Hinter.State newState = isActiveOver_(new Hinter(Hinter.Type.Mouse, 0)) ? Hinter.State.Active : Hinter.State.Normal;
		foreach(Hinter hinter in Hinter.getHinters())
		{
			if(isActiveOver_(hinter))
			{
				newState = Hinter.State.Active;
			}
		}

		if(Hinter.State.Normal == state_ && Hinter.State.Active == newState)
		{
			state_ = newState;
			onActiveEnter();
		}
		else if(Hinter.State.Active == state_ && Hinter.State.Normal == newState)
		{
			state_ = newState;
			onActiveExit();
		}
	}

	private bool isActiveOver_(Hinter hinter)
	{
		if(Hinter.State.Active != hinter.state)
		{
			return false;
		}

		Vector2 pos = renderCamera.ScreenToWorldPoint(hinter.position);
		Vector3 objPos = gameObject.transform.position;
		Vector3 min = objPos + sprite.sprite.bounds.min;
		Vector3 max = objPos + sprite.sprite.bounds.max;
		return min.x < pos.x && pos.x < max.x
			&& min.y < pos.y && pos.y < max.y;
	}

	/// <summary>
	/// Called when a pointer presses the button. The base does nothing.
	/// </summary>
	virtual protected void onActiveEnter()
	{

	}

	/// <summary>
	/// Called when the button goes back to normal, i.e. it is released. The base does nothing.
	/// </summary>
	virtual protected void onActiveExit()
	{

	}
}
