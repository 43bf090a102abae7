using UnityEngine;

/**
 * Represents either the actual position of the mouse cursor (mydevice, desktop)
 * or a certain touch (idx) if there is more than one touch active (thatdevice, mobile)
 */
public class Hinter {
  public enum Type {Mouse, Touch};
  public enum State {Normal, Active};

  // Attributes
  /**
   * The type of hinter (Mouse or Touch)
   */
  public Type type;
  /**
   * Which touch. always 0 for mouse type
   */
  public int index;
  /**
   * Current canvas position of the mouse/finger
   */
  public Vector2 position;
  /**
   * Whether the active button is pressed or not (binary decision).
   * If type is mouse, left mouse button is active button
   * If type is touch, every touch point is active (is not Normal).
   */
  public State state;

  /**
   * Constructor only takes the type and index as parameters.
   */
  public Hinter(Type t, int idx) {
    this.type = t;
    this.index = idx;

		this.init_();
  }

  /**
   * Factory method to get a list of hinters
   * depending on current device
   */
  public static Hinter[] getHinters() {
    // Lists touches only, never the mouse, so with no touches the array is empty.
    Hinter[] toReturn = new Hinter[Input.touchCount];
    
    for(int i = 0; Input.touchCount > i; ++i) {
      toReturn[i] = new Hinter(Type.Touch, i);
    }

    return toReturn;
  }

  // Methods
  /**
   * Read position and state from Unitys input management.
   * input to uses may harm encapsulation of this class.
   */
  private void init_() {
    switch(this.type) {
    case Type.Mouse:
      this.position = (Vector2) Input.mousePosition;
      // For the mouse, index selects the mouse button, 0 being the left.
      this.state = (Input.GetMouseButton(this.index) ? State.Active : State.Normal);
      break;
    case Type.Touch:
      // The touch count can change between frames, so an index kept from an earlier frame can
      // throw here.
      if(Input.touchCount <= this.index) {
        throw new System.Exception(
          "Wrong index for touch hinter ("
          + this.index
          + ", touchCount "
          + Input.touchCount
          + ")");
      }
      this.position = Input.GetTouch(this.index).position;
      TouchPhase thisTouchPhase = Input.GetTouch(this.index).phase;
      // Ended and Canceled count as Normal, so a lifted finger is reported as released in its
      // final frame.
      this.state =
        thisTouchPhase == TouchPhase.Began ||
        thisTouchPhase == TouchPhase.Moved ||
        thisTouchPhase == TouchPhase.Stationary
        ? State.Active : State.Normal;
      break;
    default:
      throw new System.Exception("Unknown hinter type");
    }
  }
}
