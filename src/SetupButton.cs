/*
 * Keeps a UI Toggle in step with one named setup in ProfileSetup: Awake loads the stored state,
 * and toggleState sends each later change back. When setSetupState returns false, the toggle is
 * flipped back, and isActuallyToggling_ makes the callback from that revert a no-op.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupButton : MonoBehaviour {
  private ProfileSetup setup_;
  public string setupName;
  private bool isActuallyToggling_ = false;
  private bool starting_ = true;

  void Awake() {
    this.setup_ = GameObject.FindWithTag("Profile Setup").GetComponent<ProfileSetup>();

    if (this.setup_.getSetupState(this.setupName)) {
      this.gameObject.GetComponent<Toggle>().isOn = true;
    } else {
      this.gameObject.GetComponent<Toggle>().isOn = false;
    }

    this.starting_ = false;
  }

  public void toggleState(){

    if (this.starting_ || this.isActuallyToggling_){
      return ;
    }

    if ( ! this.setup_.setSetupState(this.setupName, this.gameObject.GetComponent<Toggle>().isOn)) {
      this.isActuallyToggling_ = true;
      this.gameObject.GetComponent<Toggle>().isOn = ! this.gameObject.GetComponent<Toggle>().isOn;
      this.isActuallyToggling_ = false;
    }
  }
}
