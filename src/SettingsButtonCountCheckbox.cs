/*
 * A sprite checkbox for the single-player button count: toggle switches the saved count between 2
 * and 1, and update_ shows the active checkbox and label sprites for 2 and the inactive ones
 * otherwise. Start caches Savedata and draws the first state, so toggle needs Start to have run.
 */
using UnityEngine;

public class SettingsButtonCountCheckbox : SettingsCheckbox {
  public GameObject checkbox;
  public GameObject text;

  public Sprite checkboxActive;
  public Sprite checkboxInactive;

  public Sprite textActive;
  public Sprite textInactive;

  private Savedata savedata_;

  void Start () {
    this.savedata_ = GameObject.FindWithTag ("Savedata").GetComponent<Savedata>();

    this.update_();
  }

  public override void toggle() {
    // Any value other than 2 becomes 2.
    if (this.savedata_.preferedButtonCount == 2) {
      this.savedata_.preferedButtonCount = 1;
    } else {
      this.savedata_.preferedButtonCount = 2;
    }
    
    this.update_();
  }

  private void update_() {
    if (this.savedata_.preferedButtonCount == 2) {
      this.checkbox.GetComponent<SpriteRenderer>().sprite = this.checkboxActive;
      this.text.GetComponent<SpriteRenderer>().sprite = this.textActive;
    } else {
      this.checkbox.GetComponent<SpriteRenderer>().sprite = this.checkboxInactive;
      this.text.GetComponent<SpriteRenderer>().sprite = this.textInactive;
    }
  }
}
