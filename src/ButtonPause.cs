using UnityEngine;

public class ButtonPause : Button
{
	public Sprite pauseSprite;
	public Sprite playSprite;

	private bool isPaused_ = false;
	private float prevTimeScale_;
	
	
	protected override void clickEvent()
	{
		if(true == isPaused_)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = pauseSprite;
			Time.timeScale = prevTimeScale_;
			isPaused_ = false;
		}
		else if(0.999f < Time.timeScale)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = playSprite;
			prevTimeScale_ = Time.timeScale;
			Time.timeScale = 0.0f;
			isPaused_ = true;
		}
	}
	
	
	/// <summary>
	/// Pauses when the app loses the focus and the game is not already paused. It never
	/// resumes.
	/// </summary>
	void OnApplicationFocus(bool focused)
	{
		if(false == focused && false == isPaused_)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = playSprite;
			prevTimeScale_ = Time.timeScale;
			Time.timeScale = 0.0f;
			isPaused_ = true;
		}
	}
}
