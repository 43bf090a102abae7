/*
 * Shows a team's logo and, for left or right alignment, shifts it sideways by half the logo's
 * width from where it was placed.
 */
using UnityEngine;

public class TeamName : MonoBehaviour
{
    public enum Alignment { left, middle, right }

    public Alignment alignment;

	private Vector3 objBasePosition_;

    private void Awake()
    {
        // Saved once here so that each setTeam call starts from this spot instead of adding to the
        // previous shift.
        objBasePosition_ = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
    }

    public void setTeam(TeamConfig.Team team)
	{
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        renderer.sprite = team.logo;
        gameObject.transform.position = new Vector3(objBasePosition_.x, objBasePosition_.y, objBasePosition_.z);

        switch (alignment)
        {
            case Alignment.left:
                // The width is halved and divided by 100, so a 200-pixel-wide logo moves 1 unit;
                // middle alignment has no case and stays put.
                gameObject.transform.Translate(new Vector3(renderer.sprite.rect.width/100/2, 0, 0));
                break;
            case Alignment.right:
                gameObject.transform.Translate(new Vector3(-renderer.sprite.rect.width/100/2, 0, 0));
                break;
        }
	}
}
