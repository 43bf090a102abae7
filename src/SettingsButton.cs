using UnityEngine;

/// <summary>
/// Holds no behaviour; attaching it does nothing.
/// </summary>
public class SettingsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
