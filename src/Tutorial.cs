/*
 * Shows the tutorial only until the save data records it as seen, holding the time scale at 0.025
 * while it is active; dismiss records it as seen, restores speed and hides it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	private void Awake()
	{
		if (!GameObject.FindWithTag("Savedata").GetComponent<Savedata>().alreadySeenTutorial)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		Time.timeScale = 0.025f;
	}

	public void dismiss()
	{
		GameObject.FindWithTag("Savedata").GetComponent<Savedata>().alreadySeenTutorial = true;
		Time.timeScale = 1f;
		base.gameObject.SetActive(false);
	}
}
