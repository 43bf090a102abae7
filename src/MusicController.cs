/*
 * Plays looping background music from the listener camera's position, with volume changes driven
 * by unscaled time. Because setBackgroundMusic sets the fade clock to the full fade time, the next
 * Update switches to the queued clip at once. The volume then ramps linearly up to volumeFactor_
 * over timeToFade_ seconds. The music option in the save data sets volumeFactor_ every frame.
 */
using UnityEngine;

public class MusicController : ImmortalGameObject
{
	public AudioSource backgroundMusicSource_;

	private AudioClip backgroundMusic_;

	private AudioClip nextMusic_;

	private float fadeTime_;

	private float volumeFactor_;

	private float timeToFade_ = 1f;

	private void Update()
	{
		// Read every frame, so toggling music takes effect at once; 0.1 is full music volume.
		if (GameObject.FindWithTag("Savedata").GetComponent<Savedata>().musicEnabled)
		{
			this.volumeFactor_ = 0.1f;
		}
		else
		{
			this.volumeFactor_ = 0f;
		}
		// Follows the first camera that has an AudioListener.
		Camera[] allCameras = Camera.allCameras;
		for (int i = 0; i < allCameras.Length; i++)
		{
			if (null != allCameras[i].GetComponent<AudioListener>())
			{
				base.gameObject.transform.position = allCameras[i].gameObject.transform.position;
				break;
			}
		}
		this.fadeTime_ += Time.unscaledDeltaTime;
		if (this.nextMusic_)
		{
			if (this.timeToFade_ <= this.fadeTime_)
			{
				this.fadeTime_ = 0f;
				this.backgroundMusic_ = this.nextMusic_;
				this.nextMusic_ = null;
				if (this.backgroundMusic_)
				{
					this.backgroundMusicSource_.clip = this.backgroundMusic_;
					this.backgroundMusicSource_.loop = true;
					this.backgroundMusicSource_.Play();
				}
			}
			if (this.backgroundMusicSource_.isPlaying)
			{
				this.backgroundMusicSource_.volume = this.volumeFactor_ * (this.timeToFade_ - this.fadeTime_) / this.timeToFade_;
			}
		}
		else
		{
			if (this.timeToFade_ <= this.fadeTime_)
			{
				// Caps the clock so the fade-in holds at full: with timeToFade_ 1, volume is 0.1 ×
				// fadeTime_, reaching 0.1 after one real second.
				this.fadeTime_ = this.timeToFade_;
			}
			if (this.backgroundMusicSource_.isPlaying)
			{
				this.backgroundMusicSource_.volume = this.volumeFactor_ * this.fadeTime_ / this.timeToFade_;
			}
		}
	}

	public void setBackgroundMusic(AudioClip clip)
	{
		// Asking for the current or the queued clip again does nothing, so repeated calls do not
		// restart the music.
		if (this.backgroundMusic_ == clip || this.nextMusic_ == clip)
		{
			return;
		}
		this.nextMusic_ = clip;
		this.fadeTime_ = this.timeToFade_;
	}
}
