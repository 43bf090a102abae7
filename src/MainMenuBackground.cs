/*
 * Shows the day or night background at Start from the device's local hour.
 */
using UnityEngine;

public class MainMenuBackground : MonoBehaviour {
	public GameObject dayBackground;
	public GameObject nightBackground;

	void Start () {
		dayBackground.SetActive (false);
		nightBackground.SetActive (false);
		int hour = System.DateTime.Now.Hour;
		// Hours 9 through 18 count as day; 8:59 has Hour 8 and gets night.
		if (hour > 8 && hour < 19) {
			dayBackground.SetActive(true);
		} else {
			nightBackground.SetActive(true);
		}

	}
}
