using UnityEngine;

public class DisactivedInWeb : MonoBehaviour {
	void Awake () {
		// In a web build the object is disabled in Awake, before its Start runs.
		if (Application.isWebPlayer) {
			this.gameObject.SetActive(false);
		}
	}
}
