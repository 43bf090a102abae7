/*
 * Shows a 0..99 score as a single sprite chosen by index from scoreSprites, starting from 0.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public Sprite[] scoreSprites = new Sprite[10];
	private int score;
	
    void Start()
    {        
        setScore_(0);
    }
    
    public int getScore()
    {
    	return score;
    }
    
    public void incrementScore()
    {
        setScore_(score + 1);
    }

    public void decrementScore()
    {
        // At 0 a decrement does nothing.
        if (0 <= (score - 1))
        {
            setScore_(score - 1);
        }
    }

    private void setScore_(int scr)
    {
        if (99 < scr)
        {
            scr = 99;
        }
        else if (0 > scr)
        {
            scr = 0;
        }

        score = scr;

        // A score past the last sprite is reset to 0, e.g. 10 with the default ten sprites.
        if (scoreSprites.Length > score)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = scoreSprites[score];
        }
        else
        {
            setScore_(0);
        }

    }
}
