/*
 * Routes sound requests to one of two SoundSlot players and silences them when sound effects are
 * off in the save data. Ball sounds play at the given position; UI sounds play at the first camera
 * that has an AudioListener.
 */
using UnityEngine;

public class SoundController : ImmortalGameObject
{
	public enum Slot
	{
		ball,
		ui
	}

	public SoundSlot[] soundSlots_;

	public void playSound(Slot slot, AudioClip sound, Vector3 soundPos, float volume)
	{
		if (!GameObject.FindWithTag("Savedata").GetComponent<Savedata>().soundEffectsEnabled)
		{
			// The sound is still played at zero volume, so the slot's cooldown still restarts.
			volume = 0f;
		}
		switch (slot)
		{
		case Slot.ball:
			this.soundSlots_[0].playSound(sound, soundPos, volume, false, true);
			break;

		case Slot.ui:
		{
			Camera[] allCameras = Camera.allCameras;
			for (int i = 0; i < allCameras.Length; i++)
			{
				if (null != allCameras[i].GetComponent<AudioListener>())
				{
					this.soundSlots_[1].playSound(sound, allCameras[i].gameObject.transform.position, volume, true, false);
					break;
				}
			}
			break;
		}
		}
	}
}
