/*
 * Disables this object at Awake when the General Game Script object reports demo mode.
 */
using UnityEngine;

public class DisactivatedInDemo : MonoBehaviour {
	void Awake () {
		GameObject reference = GameObject.FindWithTag ("General Game Script");
		bool demoMode = reference.GetComponent<GeneralGameScript>().demoMode;
		if (demoMode) {
			this.gameObject.SetActive(false);
		}
	}
}
