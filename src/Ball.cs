/*
 * Configures a ball's look, collider and rigidbody from a profile ball type, and plays an impact
 * sound scaled by collision speed. setType must run first: it records the type that
 * OnCollisionEnter2D later uses to pick both the volume factor and the clip. It also swaps sprite,
 * physics material, radius, mass, drag and angular drag in one step. Sounds go through a shared
 * SoundController found by name in Awake, always on its ball slot at the ball's position.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	private SoundController soundController_;
	private ProfileSetup.Profile.Ball ballType_;
	
	public Sprite footballBallTexture;
	public PhysicsMaterial2D footballBallMaterial;
	public AudioClip footballBallSound;
	
	public Sprite tennisBallTexture;
	public PhysicsMaterial2D tennisBallMaterial;
	public AudioClip tennisBallSound;
	
	public Sprite beachballBallTexture;
	public PhysicsMaterial2D beachballBallMaterial;
	public AudioClip beachballBallSound;
	
	public Sprite steelBallTexture;
	public PhysicsMaterial2D steelBallMaterial;
	public AudioClip steelBallSound;
	
	public Sprite zombieHeadBallTexture;
	public PhysicsMaterial2D zombieHeadBallMaterial;
	public AudioClip zombieHeadBallSound;
	
	
	void Awake()
	{
		// Requires a scene object named SoundController carrying that component; the lookup
		// happens once, before any collision can play a sound.
		soundController_ = GameObject.Find("SoundController").GetComponent<SoundController>();
	}
	
	public void setType(ProfileSetup.Profile.Ball type)
	{
		// The type is stored even for values outside the five cases; such a value leaves the
		// components at their current settings and keeps collisions silent.
		ballType_ = type;
		switch(type)
		{
		case ProfileSetup.Profile.Ball.football:
			gameObject.GetComponent<SpriteRenderer>().sprite = footballBallTexture;
			gameObject.GetComponent<CircleCollider2D>().sharedMaterial = footballBallMaterial;
			gameObject.GetComponent<CircleCollider2D>().radius = 0.058f;
			gameObject.GetComponent<Rigidbody2D>().mass = 3.0f;
			gameObject.GetComponent<Rigidbody2D>().drag = 0.0f;
			gameObject.GetComponent<Rigidbody2D>().angularDrag = 0.1f;
			break;
		case ProfileSetup.Profile.Ball.tennis:
			gameObject.GetComponent<SpriteRenderer>().sprite = tennisBallTexture;
			gameObject.GetComponent<CircleCollider2D>().sharedMaterial = tennisBallMaterial;
			gameObject.GetComponent<CircleCollider2D>().radius = 0.0268f;
			gameObject.GetComponent<Rigidbody2D>().mass = 0.2f;
			gameObject.GetComponent<Rigidbody2D>().drag = 0.2f;
			gameObject.GetComponent<Rigidbody2D>().angularDrag = 0.2f;
			break;
		case ProfileSetup.Profile.Ball.beachball:
			gameObject.GetComponent<SpriteRenderer>().sprite = beachballBallTexture;
			gameObject.GetComponent<CircleCollider2D>().sharedMaterial = beachballBallMaterial;
			gameObject.GetComponent<CircleCollider2D>().radius = 0.072f;
			gameObject.GetComponent<Rigidbody2D>().mass = 0.2f;
			gameObject.GetComponent<Rigidbody2D>().drag = 1.6f;
			gameObject.GetComponent<Rigidbody2D>().angularDrag = 0.5f;
			break;
		case ProfileSetup.Profile.Ball.steel:
			gameObject.GetComponent<SpriteRenderer>().sprite = steelBallTexture;
			gameObject.GetComponent<CircleCollider2D>().sharedMaterial = steelBallMaterial;
			gameObject.GetComponent<CircleCollider2D>().radius = 0.072f;
			gameObject.GetComponent<Rigidbody2D>().mass = 7.0f;
			gameObject.GetComponent<Rigidbody2D>().drag = 0.25f;
			gameObject.GetComponent<Rigidbody2D>().angularDrag = 6.0f;
			break;
		case ProfileSetup.Profile.Ball.zombieHead:
			gameObject.GetComponent<SpriteRenderer>().sprite = zombieHeadBallTexture;
			gameObject.GetComponent<CircleCollider2D>().sharedMaterial = zombieHeadBallMaterial;
			gameObject.GetComponent<CircleCollider2D>().radius = 0.058f;
			gameObject.GetComponent<Rigidbody2D>().mass = 5.0f;
			gameObject.GetComponent<Rigidbody2D>().drag = 0.1f;
			gameObject.GetComponent<Rigidbody2D>().angularDrag = 0.1f;
			break;
		default:
			break;
		}
	}
	
	
	void OnCollisionEnter2D(Collision2D c)
	{
		// Volume starts as impact speed divided by 8 and is then weighted per ball; e.g. a tennis
		// ball hitting at 4 units/s gives 4/8 × 1.15 = 0.575.
		float sndVol = c.relativeVelocity.magnitude/8.0f;
		switch(ballType_)
		{
		case ProfileSetup.Profile.Ball.football:
			sndVol = sndVol*1.0f;
			break;
		case ProfileSetup.Profile.Ball.tennis:
			sndVol = sndVol*1.15f;
			break;
		case ProfileSetup.Profile.Ball.beachball:
			sndVol = sndVol*0.8f;
			break;
		case ProfileSetup.Profile.Ball.steel:
			sndVol = sndVol*0.6f;
			break;
		case ProfileSetup.Profile.Ball.zombieHead:
			sndVol = sndVol*0.5f;
			break;
		default:
			return;
		}
		// Soft contacts below 0.2 make no sound, e.g. a steel ball at 2 units/s gives 2/8 × 0.6 =
		// 0.15 and is skipped; nothing caps the volume from above.
		if(0.2f > sndVol)
		{
			return;
		}
		
		// This switch repeats the first one's cases to pick the clip, so a new ball type needs an
		// entry here, in the volume switch and in setType.
		switch(ballType_)
		{
		case ProfileSetup.Profile.Ball.football:
			soundController_.playSound(SoundController.Slot.ball, footballBallSound, gameObject.transform.position, sndVol);
			break;
		case ProfileSetup.Profile.Ball.tennis:
			soundController_.playSound(SoundController.Slot.ball, tennisBallSound, gameObject.transform.position, sndVol);
			break;
		case ProfileSetup.Profile.Ball.beachball:
			soundController_.playSound(SoundController.Slot.ball, beachballBallSound, gameObject.transform.position, sndVol);
			break;
		case ProfileSetup.Profile.Ball.steel:
			soundController_.playSound(SoundController.Slot.ball, steelBallSound, gameObject.transform.position, sndVol);
			break;
		case ProfileSetup.Profile.Ball.zombieHead:
			soundController_.playSound(SoundController.Slot.ball, zombieHeadBallSound, gameObject.transform.position, sndVol);
			break;
		default:
			return;
		}
	}
}
