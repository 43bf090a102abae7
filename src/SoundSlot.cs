/*
 * Plays one-shot clips from a single AudioSource and drops any request that arrives within 0.15
 * unscaled seconds of the last accepted one.
 */
using UnityEngine;

public class SoundSlot : MonoBehaviour
{
	public AudioSource source_;

	private float time_;

	private void Update()
	{
		this.time_ += Time.unscaledDeltaTime;
	}

	public void playSound(AudioClip clip, Vector3 pos, float volume, bool alreadyHasZ = false, bool usePitch = true)
	{
		if (0.15f > this.time_)
		{
			return;
		}
		this.time_ = 0f;
		if (alreadyHasZ)
		{
			base.gameObject.transform.position = pos;
		}
		else
		{
			// Positions without their own z are placed at z -49.
			base.gameObject.transform.position = new Vector3(pos.x, pos.y, -49f);
		}
		this.source_.PlayOneShot(clip, volume);
	}
}
