/*
 * Binds a UI Toggle to one saved preference chosen by variable. Start copies the saved value into
 * the toggle, and each later onToggle call flips the saved value. The starting_ flag turns calls
 * during Start into no-ops, such as change callbacks caused by setting isOn, so loading does not
 * flip the setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
	//atributes---------------------
	public enum Variable{ Music, SFX, Button2, Button2Multi };
	public Variable variable;
	public Toggle toggle;

	private Savedata savedata_;
	private bool starting_ = true;

	//methods------------------------

	// called when the scene is created
	void Start () {
		savedata_ = GameObject.FindWithTag ("Savedata").GetComponent<Savedata>();
		switch (variable) {
		      case Variable.Music:
			toggle.isOn = savedata_.musicEnabled;
			break;
		      case Variable.SFX:
			toggle.isOn = savedata_.soundEffectsEnabled;
			break;
		      case Variable.Button2:
		  			// The toggle shows on only for a count of exactly 2.
		  			toggle.isOn = (savedata_.preferedButtonCount == 2);
		  			break;
          case Variable.Button2Multi:
            toggle.isOn = (savedata_.preferedButtonCountMulti == 2);
            break;
		}
		this.starting_ = false;

	}


	public void onToggle(){
		if (this.starting_) {
			return;
		}

		// This flips the saved value instead of reading toggle.isOn, so the two stay in step only
		// while every change comes through here.
		switch (variable) {
		     case Variable.Music:
			savedata_.musicEnabled = !savedata_.musicEnabled;
			break;
		     case Variable.SFX:
			savedata_.soundEffectsEnabled = !savedata_.soundEffectsEnabled;
			break;
		     case Variable.Button2:
					// 1 becomes 2, and any other value becomes 1.
					savedata_.preferedButtonCount = savedata_.preferedButtonCount == 1 ? 2 : 1;
					break;
          case Variable.Button2Multi:
            savedata_.preferedButtonCountMulti = savedata_.preferedButtonCountMulti == 1 ? 2 : 1;
            break;
		}
	}
}
