/*
 * A sprite checkbox for music: toggle inverts the saved musicEnabled flag, and update_ swaps the
 * checkbox and label sprites between the active and inactive pair to match. Start caches Savedata
 * and draws the first state, so toggle depends on Start having run.
 */
using UnityEngine;

public class SettingsMusicCheckbox : SettingsCheckbox {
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
    if (this.savedata_.musicEnabled) {
      this.savedata_.musicEnabled = false;
    } else {
      this.savedata_.musicEnabled = true;
    }
    
    this.update_();
  }

  private void update_() {
    if (this.savedata_.musicEnabled) {
      this.checkbox.GetComponent<SpriteRenderer>().sprite = this.checkboxActive;
      this.text.GetComponent<SpriteRenderer>().sprite = this.textActive;
    } else {
      this.checkbox.GetComponent<SpriteRenderer>().sprite = this.checkboxInactive;
      this.text.GetComponent<SpriteRenderer>().sprite = this.textInactive;
    }
  }
}
