/*
 * Runs one match. Start reads the player and button counts from the session configuration object
 * to choose a control layout, finds the profile setup and the sound controller, and spawns the
 * first round. Each Update checks the ball against the side limits to award goals or call the ball
 * out, and checks whether either team has lost every Player component; setState then shows the
 * matching text and slows time. After three real seconds in a goal, out or death state, spawn_
 * resets the ball and resetProfile_ rebuilds both teams with a new profile. A finished match shows
 * the end screen after two real seconds.
 */
using System;
using UnityEngine;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Phases that Update branches on; goals, outs and team deaths are detected only while in game.
	/// </summary>
	public enum State
	{
		loading,
		game,
		goalScored,
		teamDied,
		ballOut,
		gameEnded
	}

	/// <summary>
	/// The end the ball last left through; spawn_ uses it to offset the next ball. A team death
	/// leaves it unchanged, so the offset from the previous goal or out carries over.
	/// </summary>
	private enum Side
	{
		left,
		right,
		none
	}

	public ProfileIconEffect profileIcon;

	public TeamName leftTeamName;

	public TeamName rightTeamName;

	public Score leftScore;

	public Score rightScore;

	public AlphaSprite outTextAlpha;

	public AlphaSprite goalTextAlpha;

	public ScaleSprite goalTextScale;

	public AlphaSprite deathTextAlpha;

	public AlphaSprite leftWinsAlpha;

	public AlphaSprite rightWinsAlpha;

	public GameObject ball;

	public Vector2 ballSpawnPosition;

	public GameObject playerTemplate;

	public Controls controls;

	public GameObject stadiumEarth;

	public GameObject stadiumStreet;

	public GameObject stadiumBeach;

	public GameObject stadiumSquash;

	public GameObject stadiumIce;

	public GameObject stadiumMoon;

	public GameObject stadiumSleepyHollow;

	public GameObject endGame;

	public AudioClip goalSound;

	public AudioClip outSound;

	public AudioClip winSound;

	public AudioClip deathSound;

	private SoundController soundController_;

	private GameObject[] leftPlayers_;

	private GameObject[] rightPlayers_;

	private GameSessionConfiguration gameSessionConfig_;

	/// <summary>
	/// A goal ends the match once the scoring side's getScore reaches this value; with 5, the fifth
	/// goal wins.
	/// </summary>
	public float maxScore = 5f;

	/// <summary>
	/// Ball x below this triggers the left-end check. A ball y below leftSideYGoalLimit is a goal
	/// for the right team; a higher y is out.
	/// </summary>
	public float leftSideXLimit = -7f;

	public float leftSideYGoalLimit = 2f;

	/// <summary>
	/// Mirror of the left limits: ball x above this triggers the right-end check.
	/// </summary>
	public float rightSideXLimit = 7f;

	public float rightSideYGoalLimit = 2f;

	/// <summary>
	/// False only until the first spawn_ ends. It chooses instant or faded hiding of the event
	/// texts, and the default or a random profile.
	/// </summary>
	private bool alreadySpawned;

	/// <summary>
	/// Overwritten in Start from the session configuration; a value of 1 enables AI on the left
	/// team.
	/// </summary>
	private int playerCount = 2;

	private int buttonCountPerPlayer = 2;

	/// <summary>
	/// resetProfile_ caps this at 2.
	/// </summary>
	public int playerCountPerTeam = 2;

	private State state_;

	private float timeSinceNewState_;

	/// <summary>
	/// Real seconds since the last setState. The delays use this clock because the goal, death and
	/// end states slow Time.timeScale; at 0.2, three real seconds pass only 0.6 scaled seconds.
	/// </summary>
	private float realTimeSinceNewState_;

	private ProfileSetup setup;

	private ProfileSetup.Profile profile;

	private Game.Side ballSide_ = Game.Side.none;

	public float goalSoundVolume = 0.15f;

	public float outSoundVolume = 0.2f;

	public float winSoundVolume = 0.15f;

	public float deathSoundVolume = 0.2f;

	private void Start()
	{
		// Stays hidden until Update has spent two real seconds in gameEnded.
		this.endGame.SetActive(false);
		this.gameSessionConfig_ = GameObject.FindWithTag("Game Session Configuration").GetComponent<GameSessionConfiguration>();
		this.playerCount = this.gameSessionConfig_.playerCount;
		this.buttonCountPerPlayer = this.gameSessionConfig_.buttonCount;
		// Each known count pair selects a layout; any other pair leaves the controls layout
		// unchanged.
		if (this.playerCount == 1 && this.buttonCountPerPlayer == 1)
		{
			this.controls.setLayout(global::Controls.Layout.onePlayerOneButtonRight);
		}
		if (this.playerCount == 1 && this.buttonCountPerPlayer == 2)
		{
			this.controls.setLayout(global::Controls.Layout.onePlayerTwoButtonsRight);
		}
		if (this.playerCount == 2 && this.buttonCountPerPlayer == 1)
		{
			this.controls.setLayout(global::Controls.Layout.twoPlayersOneButton);
		}
		if (this.playerCount == 2 && this.buttonCountPerPlayer == 2)
		{
			this.controls.setLayout(global::Controls.Layout.twoPlayersTwoButtons);
		}
		this.setup = GameObject.FindWithTag("Profile Setup").GetComponent<ProfileSetup>();
		this.soundController_ = GameObject.Find("SoundController").GetComponent<SoundController>();
		// The first spawn uses the default profile and hides the event texts at once.
		this.spawn_();
	}

	private void Update()
	{
		this.timeSinceNewState_ += Time.deltaTime;
		this.realTimeSinceNewState_ += Time.unscaledDeltaTime;
		// Checked only in game, and setState moves out of game, so one crossing scores once.
		if (this.state_ == State.game && this.leftSideXLimit > this.ball.transform.position.x)
		{
			if (this.leftSideYGoalLimit > this.ball.transform.position.y)
			{
				this.rightScore.incrementScore();
				// A goal that reaches maxScore ends the match instead of starting a replay, and
				// ballSide_ is not updated.
				if (this.maxScore <= this.rightScore.getScore())
				{
					this.setState(State.gameEnded);
					this.soundController_.playSound(global::SoundController.Slot.ui, this.winSound, Vector3.zero, this.winSoundVolume);
				}
				else
				{
					this.setState(State.goalScored);
					// spawn_ uses this to place the next ball 0.9 units toward this end.
					this.ballSide_ = Game.Side.left;
					this.soundController_.playSound(global::SoundController.Slot.ui, this.goalSound, Vector3.zero, this.goalSoundVolume);
				}
			}
			else
			{
				this.setState(State.ballOut);
				this.ballSide_ = Game.Side.left;
				this.soundController_.playSound(global::SoundController.Slot.ui, this.outSound, Vector3.zero, this.outSoundVolume);
			}
		}
		else if (this.state_ == State.game && this.rightSideXLimit < this.ball.transform.position.x)
		{
			// Right end mirrors the left: a low crossing scores for the left team.
			if (this.rightSideYGoalLimit > this.ball.transform.position.y)
			{
				this.leftScore.incrementScore();
				if (this.maxScore <= this.leftScore.getScore())
				{
					this.setState(State.gameEnded);
					this.soundController_.playSound(global::SoundController.Slot.ui, this.winSound, Vector3.zero, this.winSoundVolume);
				}
				else
				{
					this.setState(State.goalScored);
					this.ballSide_ = Game.Side.right;
					this.soundController_.playSound(global::SoundController.Slot.ui, this.goalSound, Vector3.zero, this.goalSoundVolume);
				}
			}
			else
			{
				this.setState(State.ballOut);
				this.ballSide_ = Game.Side.right;
				this.soundController_.playSound(global::SoundController.Slot.ui, this.outSound, Vector3.zero, this.outSoundVolume);
			}
		}
		// A team counts as dead when none of its spawned objects still has a Player component.
		if (this.state_ == State.game)
		{
			bool flag = true;
			for (int i = 0; i < this.leftPlayers_.Length; i++)
			{
				// Unity's bool conversion treats a destroyed component as missing, so a removed
				// Player counts as gone.
				if (this.leftPlayers_[i].GetComponent<Player>())
				{
					flag = false;
				}
			}
			if (flag)
			{
				// The dead team loses a point.
				this.leftScore.decrementScore();
				this.setState(State.teamDied);
				this.soundController_.playSound(global::SoundController.Slot.ui, this.deathSound, Vector3.zero, this.deathSoundVolume);
			}
			flag = true;
			for (int j = 0; j < this.rightPlayers_.Length; j++)
			{
				if (this.rightPlayers_[j].GetComponent<Player>())
				{
					flag = false;
				}
			}
			// If both teams die in the same frame both lose a point, and the sound slot drops the
			// second death sound.
			if (flag)
			{
				this.rightScore.decrementScore();
				this.setState(State.teamDied);
				this.soundController_.playSound(global::SoundController.Slot.ui, this.deathSound, Vector3.zero, this.deathSoundVolume);
			}
		}
		// Replay after 3 real seconds. spawn_ sets state_ back to game directly, so this fires
		// once per event.
		if (this.state_ == State.goalScored || this.state_ == State.ballOut || this.state_ == State.teamDied)
		{
			if (3f < this.realTimeSinceNewState_)
			{
				this.spawn_();
			}
		}
		// gameEnded never respawns; the end screen takes over instead.
		if (this.state_ == State.gameEnded && 2f < this.realTimeSinceNewState_)
		{
			this.endGame.SetActive(true);
		}
	}

	/// <summary>
	/// Entry point for state changes. It restarts both timers so the delays in Update count from
	/// this call. Callers set ballSide_ after this call returns.
	/// </summary>
	public void setState(State st)
	{
		this.state_ = st;
		this.timeSinceNewState_ = 0f;
		this.realTimeSinceNewState_ = 0f;
		switch (this.state_)
		{
		case State.game:
			break;

		case State.goalScored:
			// The goal text fades in over 0.2 and grows from near-zero scale to full size while
			// the game runs at a fifth of normal speed.
			this.goalTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 1f), 0.2f);
			this.goalTextScale.setDirectScale(new Vector3(0.001f, 0.001f, 0.001f));
			this.goalTextScale.setTargetScale(new Vector3(1f, 1f, 1f), 0.2f);
			Time.timeScale = 0.2f;
			break;

		case State.teamDied:
			this.deathTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 1f), 0.2f);
			Time.timeScale = 0.2f;
			break;

		// An out does not slow time.
		case State.ballOut:
			this.outTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 1f), 0.2f);
			break;

		case State.gameEnded:
			// The winner is the side whose score reached maxScore; the left side is checked first.
			if (this.maxScore <= this.leftScore.getScore())
			{
				this.leftWinsAlpha.setTargetColor(new Color(1f, 1f, 1f), 0.5f);
			}
			else if (this.maxScore <= this.rightScore.getScore())
			{
				this.rightWinsAlpha.setTargetColor(new Color(1f, 1f, 1f), 0.5f);
			}
			// This is the slowest scale of any state; the end menu animates on unscaled time, so
			// the slowdown does not affect it.
			Time.timeScale = 0.1f;
			break;
		}
	}

	/// <summary>
	/// Resets the round in order: hide the event texts, place the ball, rebuild the teams, then
	/// return to game at normal speed. resetProfile_ reads alreadySpawned before the last line sets
	/// it to true.
	/// </summary>
	private void spawn_()
	{
		// Later spawns fade the texts out over 0.1 while the goal text grows to double size. The
		// first spawn hides them almost at once and shrinks the goal text directly.
		if (this.alreadySpawned)
		{
			this.outTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 0f), 0.1f);
			this.goalTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 0f), 0.1f);
			this.goalTextScale.setTargetScale(new Vector3(2f, 2f, 2f), 0.1f);
			this.deathTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 0f), 0.1f);
		}
		else
		{
			this.outTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 0f), 0.001f);
			this.goalTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 0f), 0.001f);
			this.goalTextScale.setDirectScale(new Vector3(0.001f, 0.001f, 0.001f));
			this.deathTextAlpha.setTargetColor(new Color(1f, 1f, 1f, 0f), 0.001f);
		}
		// Example: with a spawn x of 0, a ball that left through the left end respawns at x =
		// -0.9, and through the right end at 0.9.
		float num = 0.9f;
		if (this.ballSide_ != Game.Side.none)
		{
			if (this.ballSide_ == Game.Side.left)
			{
				this.ball.transform.position = new Vector3(this.ballSpawnPosition.x - num, this.ballSpawnPosition.y, 0f);
			}
			else
			{
				this.ball.transform.position = new Vector3(this.ballSpawnPosition.x + num, this.ballSpawnPosition.y, 0f);
			}
		}
		else
		{
			this.ball.transform.position = new Vector3(this.ballSpawnPosition.x, this.ballSpawnPosition.y, 0f);
		}
		// Clears rotation and both velocities so the ball starts the round at rest.
		this.ball.transform.rotation = Quaternion.identity;
		this.ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		this.ball.GetComponent<Rigidbody2D>().angularVelocity = 0f;
		this.resetProfile_();
		// Set directly rather than through setState, so no text is shown and the timers are not
		// reset.
		this.state_ = State.game;
		Time.timeScale = 1f;
		this.alreadySpawned = true;
	}

	/// <summary>
	/// Chooses a profile, the default on the first spawn and a random one afterwards. It then
	/// destroys and rebuilds both teams from playerTemplate and applies the profile's gravity, ball
	/// type, stadium, head and movement settings to the new players.
	/// </summary>
	private void resetProfile_()
	{
		if (!this.alreadySpawned)
		{
			this.profile = this.setup.getDefaultProfile();
		}
		else
		{
			this.profile = this.setup.getRandomProfile();
		}
		this.profileIcon.setIcon(this.profile.icon);
		if (2 < this.playerCountPerTeam)
		{
			this.playerCountPerTeam = 2;
		}
		// First layer given to spawned players; each player takes the next one, so two players per
		// team use layers 22 to 25.
		int num = 22;
		float num2 = 2f;
		// Player spacing: with 2 per team, num3 is 3.5, so left players stand at x -2 and -5.5 and
		// right players at 2 and 5.5, all at y -1.
		float num3 = 7f / (float)this.playerCountPerTeam;
		// Two separate draws, one for each side.
		TeamConfig.Team randomTeam = GameObject.FindWithTag("Team Config").GetComponent<TeamConfig>().getRandomTeam();
		TeamConfig.Team randomTeam2 = GameObject.FindWithTag("Team Config").GetComponent<TeamConfig>().getRandomTeam();
		this.leftTeamName.setTeam(randomTeam);
		// The null check covers the first call, before any team exists; Destroy takes effect at
		// the end of the frame, while the array is replaced at once.
		for (int i = 0; this.leftPlayers_ != null && i < this.leftPlayers_.Length; i++)
		{
			UnityEngine.Object.Destroy(this.leftPlayers_[i]);
		}
		this.leftPlayers_ = new GameObject[this.playerCountPerTeam];
		for (int j = 0; j < this.playerCountPerTeam; j++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.playerTemplate, new Vector3(-num2 - num3 * (float)j, -1f, 0f), Quaternion.identity) as GameObject;
			Player component = gameObject.GetComponent<Player>();
			component.setTeam(randomTeam);
			component.setActionKeys(KeyCode.W, Player.TouchArea.left);
			// A mirrored profile swaps facing; normally the left team faces right.
			component.setSide((this.profile.side != ProfileSetup.Profile.Side.mirrored) ? Player.Side.faceRight : Player.Side.faceLeft);
			// Left players use control group 1 with indices counting down: with two players, j=0
			// at x -2 gets index 2 and j=1 at x -5.5 gets index 1.
			component.setControls(this.controls, 1, this.playerCountPerTeam - j);
			// An Ice profile lowers the angle speed factor from 4.1 to 3.6.
			component.angleSpeedFactor = ((this.profile.planet != ProfileSetup.Profile.Planet.Ice) ? 4.1f : 3.6f);
			component.hideAccessories();
			if (this.profile.planet == ProfileSetup.Profile.Planet.Moon)
			{
				component.showSpaceSuitHelmetAccessory();
			}
			// In a one-player game only the left team gets an enabled PlayerAI, using the same
			// control slot as its Player.
			if (this.playerCount == 1)
			{
				PlayerAI component2 = gameObject.GetComponent<PlayerAI>();
				component2.setPlayer(component);
				component2.setBall(this.ball);
				component2.setControls(this.controls, 1, this.playerCountPerTeam - j);
				component2.enabled = true;
			}
			else
			{
				gameObject.GetComponent<PlayerAI>().enabled = false;
			}
			// A 10 degree starting tilt, mirrored as -10 for the right team.
			Quaternion rotation = default(Quaternion);
			rotation.eulerAngles = new Vector3(0f, 0f, 10f);
			gameObject.transform.rotation = rotation;
			// Post-increment gives each player, children included, its own layer.
			this.setPlayerLayer_(gameObject, num++);
			gameObject.SetActive(true);
			this.leftPlayers_[j] = gameObject;
		}
		this.rightTeamName.setTeam(randomTeam2);
		for (int k = 0; this.rightPlayers_ != null && k < this.rightPlayers_.Length; k++)
		{
			UnityEngine.Object.Destroy(this.rightPlayers_[k]);
		}
		this.rightPlayers_ = new GameObject[this.playerCountPerTeam];
		for (int l = 0; l < this.playerCountPerTeam; l++)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(this.playerTemplate, new Vector3(num2 + num3 * (float)l, -1f, 0f), Quaternion.identity) as GameObject;
			Player component3 = gameObject2.GetComponent<Player>();
			component3.setTeam(randomTeam2);
			component3.setActionKeys(KeyCode.UpArrow, Player.TouchArea.right);
			component3.setSide((this.profile.side != ProfileSetup.Profile.Side.mirrored) ? Player.Side.faceLeft : Player.Side.faceRight);
			// Right players use control group 2 with indices counting up: l=0 at x 2 gets index 1.
			component3.setControls(this.controls, 2, l + 1);
			component3.angleSpeedFactor = ((this.profile.planet != ProfileSetup.Profile.Planet.Ice) ? 4.1f : 3.6f);
			component3.hideAccessories();
			if (this.profile.planet == ProfileSetup.Profile.Planet.Moon)
			{
				component3.showSpaceSuitHelmetAccessory();
			}
			gameObject2.GetComponent<PlayerAI>().enabled = false;
			Quaternion rotation2 = default(Quaternion);
			rotation2.eulerAngles = new Vector3(0f, 0f, -10f);
			gameObject2.transform.rotation = rotation2;
			this.setPlayerLayer_(gameObject2, num++);
			gameObject2.SetActive(true);
			this.rightPlayers_[l] = gameObject2;
		}
		// The clones were activated one by one above, so deactivating the template afterwards does
		// not affect them.
		this.playerTemplate.SetActive(false);
		// Only these planets set gravity; for any other planet, gravity stays as it was. The x
		// component is kept in every case.
		switch (this.profile.planet)
		{
		case ProfileSetup.Profile.Planet.Earth:
		case ProfileSetup.Profile.Planet.Ice:
			Physics2D.gravity = new Vector2(Physics2D.gravity.x, -9.81f);
			break;

		case ProfileSetup.Profile.Planet.Moon:
			Physics2D.gravity = new Vector2(Physics2D.gravity.x, -5.5f);
			break;
		}
		this.ball.GetComponent<Ball>().setType(this.profile.ball);
		this.stadiumEarth.SetActive(false);
		this.stadiumStreet.SetActive(false);
		this.stadiumBeach.SetActive(false);
		this.stadiumSquash.SetActive(false);
		this.stadiumIce.SetActive(false);
		this.stadiumMoon.SetActive(false);
		this.stadiumSleepyHollow.SetActive(false);
		// Stadium priority: Moon, Ice, beach ball, tennis ball, headless, acrobatic, otherwise
		// Earth; exactly one stadium ends up active.
		if (this.profile.planet == ProfileSetup.Profile.Planet.Moon)
		{
			this.stadiumMoon.SetActive(true);
		}
		else if (this.profile.planet == ProfileSetup.Profile.Planet.Ice)
		{
			this.stadiumIce.SetActive(true);
		}
		else if (this.profile.ball == ProfileSetup.Profile.Ball.beachball)
		{
			this.stadiumBeach.SetActive(true);
		}
		else if (this.profile.ball == ProfileSetup.Profile.Ball.tennis)
		{
			this.stadiumSquash.SetActive(true);
		}
		else if (this.profile.head == ProfileSetup.Profile.Head.off)
		{
			this.stadiumSleepyHollow.SetActive(true);
		}
		else if (this.profile.movement == ProfileSetup.Profile.Movement.acrobatic)
		{
			this.stadiumStreet.SetActive(true);
		}
		else
		{
			this.stadiumEarth.SetActive(true);
		}
		// Applied to every newly spawned player on both teams.
		switch (this.profile.head)
		{
		case ProfileSetup.Profile.Head.on:
			for (int m = 0; m < this.leftPlayers_.Length; m++)
			{
				this.leftPlayers_[m].GetComponent<Player>().setHead(true);
			}
			for (int n = 0; n < this.rightPlayers_.Length; n++)
			{
				this.rightPlayers_[n].GetComponent<Player>().setHead(true);
			}
			break;

		case ProfileSetup.Profile.Head.off:
			for (int num4 = 0; num4 < this.leftPlayers_.Length; num4++)
			{
				this.leftPlayers_[num4].GetComponent<Player>().setHead(false);
			}
			for (int num5 = 0; num5 < this.rightPlayers_.Length; num5++)
			{
				this.rightPlayers_[num5].GetComponent<Player>().setHead(false);
			}
			break;
		}
		switch (this.profile.movement)
		{
		case ProfileSetup.Profile.Movement.normal:
			for (int num6 = 0; num6 < this.leftPlayers_.Length; num6++)
			{
				this.leftPlayers_[num6].GetComponent<Player>().setAcrobatics(false);
			}
			for (int num7 = 0; num7 < this.rightPlayers_.Length; num7++)
			{
				this.rightPlayers_[num7].GetComponent<Player>().setAcrobatics(false);
			}
			break;

		case ProfileSetup.Profile.Movement.acrobatic:
			for (int num8 = 0; num8 < this.leftPlayers_.Length; num8++)
			{
				this.leftPlayers_[num8].GetComponent<Player>().setAcrobatics(true);
			}
			for (int num9 = 0; num9 < this.rightPlayers_.Length; num9++)
			{
				this.rightPlayers_[num9].GetComponent<Player>().setAcrobatics(true);
			}
			break;
		}
	}

	/// <summary>
	/// Recursively sets the layer on the object and every descendant, so child objects share the
	/// player's layer.
	/// </summary>
	private void setPlayerLayer_(GameObject elem, int layer)
	{
		elem.layer = layer;
		foreach (Transform transform in elem.transform)
		{
			this.setPlayerLayer_(transform.gameObject, layer);
		}
	}
}
