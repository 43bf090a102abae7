/*
 * Fades a sprite's renderer color linearly to a target over a given number of unscaled seconds, so
 * fades keep running while time is paused; setTargetColor starts a fade from the current color.
 */
using UnityEngine;

public class AlphaSprite : MonoBehaviour
{
	private float actTime;
	private float targetTime;
	private Color startColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private Color targetColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	
	
	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<SpriteRenderer>().color = targetColor;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color color = startColor;
		// Durations at or below 0.0001 s skip interpolation and jump straight to the target,
		// avoiding division by zero.
		if(0.0001f < targetTime)
		{
			color.r = color.r + (targetColor.r - startColor.r)*(actTime/targetTime);
			color.g = color.g + (targetColor.g - startColor.g)*(actTime/targetTime);
			color.b = color.b + (targetColor.b - startColor.b)*(actTime/targetTime);
			color.a = color.a + (targetColor.a - startColor.a)*(actTime/targetTime);
		}
		else
		{
			color = targetColor;
		}
		
		gameObject.GetComponent<SpriteRenderer>().color = color;
		
		// Time advances after the color is applied, and the clamp holds the fraction at exactly 1.
		actTime += Time.unscaledDeltaTime;
		if(targetTime < actTime)
		{
			actTime = targetTime;
		}
	}
	
	
	public void setTargetColor(Color c, float t)
	{
		actTime = 0.0f;
		targetTime = t;
		startColor = gameObject.GetComponent<SpriteRenderer>().color;
		targetColor = c;
	}
}
