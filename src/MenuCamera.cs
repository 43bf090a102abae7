/*
 * Sizes the menu canvases to the visible area and slides the camera between named screens. A goTo
 * call finds the screen by name, records the current position as the start and arms a timed move;
 * Update then eases the position along the transition curve on unscaled time and snaps to the
 * target when time runs out. The screen name changes as soon as a move starts, and swipe handlers
 * read it to choose the next move.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour {
	[System.Serializable]
	public class Screen {
		public string name;
		public Vector3 position;
	}

	private Camera view_;
	public AnimationCurve transition;
	private string actScreenName_;
	private Vector3 actTarget_;
	private Vector3 basePosition_;

	private float animationTime_;
	private float actTime_;
	private bool isAnimating_ = false;

  public Canvas[] canvas;
  public float canvasHeightFactor = 0.95f;

	public Screen[] screens;
	
	void Awake () {
		this.view_ = this.gameObject.GetComponent<Camera>();
		// Corners of the view in world space, used to get the visible width and height.
		Vector3 bllowerLeft = this.view_.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 topRight = this.view_.ScreenToWorldPoint(new Vector3(this.view_.pixelWidth, this.view_.pixelHeight, 0));
    float width = topRight.x - bllowerLeft.x;
    float height = topRight.y - bllowerLeft.y;

    // The canvas loses the same absolute margin on both axes; height 10 and factor 0.95 give 9.5,
    // and width 20 gives 19.5.
    float canvasHeight = height * this.canvasHeightFactor;
    float canvasWidth = width - (height - canvasHeight);


    for(int i = 0; this.canvas.Length > i; ++i) {
      this.canvas[i].GetComponent<RectTransform>().sizeDelta = new Vector2(canvasWidth, canvasHeight);
      this.canvas[i].GetComponent<RectTransform>().sizeDelta = new Vector2(canvasWidth, canvasHeight);
    }

    // Starting at Main sets a screen name before any swipe reads it.
    this.goToMainScreen();
	}
	
	void Update () {
		// Checking for the end before advancing makes the last frame land exactly on the target,
		// whatever the curve's final value.
		if(this.isAnimating_ && this.animationTime_ <= this.actTime_){
			this.isAnimating_ = false;
			this.gameObject.transform.position = this.actTarget_;
		}
		if (this.isAnimating_) {
			this.actTime_ += Time.unscaledDeltaTime;
			Vector3 newPosition = this.basePosition_;
			float diffX = this.actTarget_.x - this.basePosition_.x;
			// The same curve value scales each axis, so the camera moves along a straight line
			// from base to target.
			newPosition.x += diffX * this.transition.Evaluate(this.actTime_ / animationTime_);
			float diffY = this.actTarget_.y - this.basePosition_.y;
			newPosition.y += diffY * this.transition.Evaluate(this.actTime_ / animationTime_);
			float diffZ = this.actTarget_.z - this.basePosition_.z;
			newPosition.z += diffZ * this.transition.Evaluate(this.actTime_ / animationTime_);

			this.gameObject.transform.position = new Vector3(newPosition.x, newPosition.y, newPosition.z);
		}
	}

	private void changeScreen_(string name, float time=0.2f){
		foreach(Screen screen in this.screens){
			// An unknown name leaves every field unchanged; if names repeat, the last match wins.
			if(name == screen.name){
				this.actScreenName_ = screen.name;
				this.actTarget_ = screen.position;
				// Starting from the current position lets a move that begins mid-slide continue
				// smoothly.
				this.basePosition_ = this.gameObject.transform.position;
				this.animationTime_ = time;
				this.actTime_ = 0;
				this.isAnimating_ = true;
			}
		}
	}

	public void exitApp(){
		Application.Quit ();
	}

	// Returns actual Screen name
	public string getScreenName(){
		return this.actScreenName_;
	}

	public void goToMainScreen(){
		this.changeScreen_ ("Main");
	}

  public void goToSetupsScreen() {
    this.changeScreen_("Setups");
  }

	public void goToSettingsScreen(){
		this.changeScreen_ ("Settings");
	}

	public void goToCreditsScreen(){
		this.changeScreen_ ("Credits");
	}

}
