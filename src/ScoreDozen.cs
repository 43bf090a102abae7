/*
 * Shows the tens digit of a score as a sprite and hides the renderer at 0, so no leading zero is
 * drawn; callers set or step the value.
 */
using UnityEngine;

public class ScoreDozen : MonoBehaviour
{
	public Sprite[] scoreSprites = new Sprite[10];
	private int scoreDozen;
	
    /// <summary>
    /// The renderer keeps its scene state until the first set or step call.
    /// </summary>
    void Start()
    {        
    }
    
    public int getScoreDozen()
    {
    	return scoreDozen;
    }
    
    /// <summary>
    /// Uses the same clamp and sprite lookup as the step methods.
    /// </summary>
    public void setScoreDozen(int scoreDozen)
    {
    	setScoreDozen_(scoreDozen);
    }

    public void incrementScoreDozen()
    {
        setScoreDozen_(scoreDozen + 1);
    }

    public void decrementScoreDozen()
    {
        setScoreDozen_(scoreDozen - 1);
    }

    /// <summary>
    /// Clamped to 0..99, so decrementing at 0 stays at 0, then reset to 0 if no sprite exists
    /// for it.
    /// </summary>
    private void setScoreDozen_(int scr)
    {
        if (99 < scr)
        {
            scr = 99;
        }
        else if (0 > scr)
        {
            scr = 0;
        }

        scoreDozen = (scoreSprites.Length > scr) ? scr : 0;

        // Zero only disables the renderer and keeps the previous sprite assigned; a later nonzero
        // value swaps the sprite before enabling the renderer again.
        if (scoreDozen == 0)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = scoreSprites[scoreDozen];
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
    }
}
