/*
 * A one-time rating link: it removes itself at Awake if already rated, and otherwise, when
 * activated, marks rated, opens the store URL and removes itself.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {
  private Savedata savedata_;

  void Awake() {
    this.savedata_ = GameObject.FindWithTag("Savedata").GetComponent<Savedata>();
    
    if( this.savedata_.hasRated ){
      Destroy(this.gameObject);
    }
  }

	public void onActiveExit() {
		this.savedata_.hasRated = true;
    Application.OpenURL(GameObject.FindWithTag("General Game Script").GetComponent<GeneralGameScript>().googlePlayUrl);
    Destroy(this.gameObject);
  }
}
