/*
 * Plays the end-of-match screen animation over animationTime seconds of unscaled time, so it runs
 * at real speed even though the match ends with a slowed time scale. Start makes the buttons,
 * their labels and the background invisible by zeroing their sprite alpha. Each Update then
 * advances a clamped clock and evaluates animationCurve at the normalized time. That value fades
 * those sprites in, slides the scores and win texts from their base to their final positions, and
 * fades the dash and both team logos out. Once the clock reaches animationTime, every element
 * holds its curve-end state.
 */
using UnityEngine;

public class EndGameMenu : MonoBehaviour
{
	public GameObject redScore;

	public GameObject blueScore;

	public GameObject dashScore;

	public Vector3 redScoreBasePosition;

	public Vector3 redScoreFinalPosition;

	public Vector3 blueScoreBasePosition;

	public Vector3 blueScoreFinalPosition;

	public Vector3 dashScoreBasePosition;

	public Vector3 dashScoreFinalPosition;

	public GameObject redTeamWinsText;

	public GameObject blueTeamWinsText;

	public GameObject redTeamLogo;

	public GameObject blueTeamLogo;

	public Vector3 teamWinsBasePosition;

	public Vector3 teamWinsFinalPosition;

	public GameObject playAgainButton;

	public GameObject playAgainText;

	public GameObject goBackButton;

	public GameObject goBackText;

	public GameObject background;

	/// <summary>
	/// Must be positive, since Update divides the elapsed time by it.
	/// </summary>
	public float animationTime = 0.4f;

	/// <summary>
	/// Real seconds since the component started, capped at animationTime so the normalized time
	/// stays within 0 to 1.
	/// </summary>
	private float actualTime_;

	public AnimationCurve animationCurve;

	private void Start()
	{
		this.playAgainButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		this.playAgainText.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		this.goBackButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		this.goBackText.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		this.background.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	}

	private void Update()
	{
		this.actualTime_ += Time.unscaledDeltaTime;
		// Example: with animationTime 0.4 and 0.5 s elapsed, the clock is capped to 0.4, so
		// Evaluate receives 1, not 1.25.
		if (this.animationTime < this.actualTime_)
		{
			this.actualTime_ = this.animationTime;
		}
		this.playAgainButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		this.playAgainText.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		this.goBackButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		this.goBackText.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		this.background.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		// Linear blend from base to final position weighted by the curve value; a value of 0.5
		// places the score halfway.
		this.redScore.transform.position = this.redScoreBasePosition + (this.redScoreFinalPosition - this.redScoreBasePosition) * this.animationCurve.Evaluate(this.actualTime_ / this.animationTime);
		this.blueScore.transform.position = this.blueScoreBasePosition + (this.blueScoreFinalPosition - this.blueScoreBasePosition) * this.animationCurve.Evaluate(this.actualTime_ / this.animationTime);
		// Uses 1 minus the curve value, so the dash fades out as the buttons fade in.
		this.dashScore.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f - this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		// Both win texts share one base and one final position, so they move together.
		this.redTeamWinsText.transform.position = this.teamWinsBasePosition + (this.teamWinsFinalPosition - this.teamWinsBasePosition) * this.animationCurve.Evaluate(this.actualTime_ / this.animationTime);
		this.blueTeamWinsText.transform.position = this.teamWinsBasePosition + (this.teamWinsFinalPosition - this.teamWinsBasePosition) * this.animationCurve.Evaluate(this.actualTime_ / this.animationTime);
		this.redTeamLogo.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f - this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
		this.blueTeamLogo.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f - this.animationCurve.Evaluate(this.actualTime_ / this.animationTime));
	}
}
