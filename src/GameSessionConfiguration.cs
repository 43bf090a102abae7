/*
 * Holds the player count and button count for a session, each kept within 1 to 2. Start sets one
 * player and the button count that Savedata stores as preferred.
 */
using UnityEngine;

public class GameSessionConfiguration : ImmortalGameObject
{
    public Savedata savedata;

    private int playerCount_;
    public int playerCount
    {
        get
        {
            return playerCount_;
        }
        set
        {
            // Clamps into 1..2: 0 or -3 become 1, 5 becomes 2, and 1 and 2 stay as they are.
            if (0 >= value)
            {
                playerCount_ = 1;
            }
            else if (2 < value)
            {
                playerCount_ = 2;
            }
            else
            {
                playerCount_ = value;
            }
        }
    }
    
    private int buttonCount_;
    public int buttonCount
    {
        get
        {
            return buttonCount_;
        }
        set
        {
            if (0 >= value)
            {
                buttonCount_ = 1;
            }
            else if (2 < value)
            {
                buttonCount_ = 2;
            }
            else
            {
                buttonCount_ = value;
            }
        }
    }

	// Use this for initialization
	void Start()
    {
        playerCount = 1;
        // The setter clamps this value, so a stored 0 still gives one button.
        buttonCount = savedata.preferedButtonCount;
    }
}
