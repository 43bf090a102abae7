// Stand-in for the Unity engine's components and assets: orthographic cameras on a 1280 x 720
// screen, renderers, blank sprites, audio that prints what it plays, and plain physics holders
// (nothing moves by itself; the host delivers collisions), plus UnityEngine.UI.Toggle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic: orthographicSize world units from the screen's middle to its top.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public int pixelWidth { get { return Screen.width; } }

        public int pixelHeight { get { return Screen.height; } }

        private float unitsPerPixel_ { get { return 2 * orthographicSize / pixelHeight; } }

        public static Camera[] allCameras
        {
            get { return Engine.Active().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unitsPerPixel_, c.y + (p.y - pixelHeight / 2f) * unitsPerPixel_, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unitsPerPixel_ + pixelWidth / 2f, (p.y - c.y) / unitsPerPixel_ + pixelHeight / 2f, p.z - c.z);
        }

        internal bool Sees(Bounds b)
        {
            Vector3 low = ScreenToWorldPoint(Vector3.zero), high = ScreenToWorldPoint(new Vector3(pixelWidth, pixelHeight));
            return b.min.x < high.x && low.x < b.max.x && b.min.y < high.y && low.y < b.max.y;
        }
    }

    public class Canvas : Behaviour {}

    public class Renderer : Component
    {
        private Material material_;
        public bool enabled = true;

        public Material material { get { return material_ ?? (material_ = new Material()); } }
    }

    public class SpriteRenderer : Renderer
    {
        [NonSerialized] internal bool seen_;
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's size, scaled, around the object.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite ? sprite.bounds.extents * 2 : Vector3.zero;
                Vector3 s = transform.lossyScale_;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer {}

    public class Material : Object
    {
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder: a name and a size in pixels, at 100 pixels a unit.</summary>
    public class Sprite : Object
    {
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(0, 0, width, height);
        }

        public Rect rect { get; private set; }

        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100, rect.height / 100, 0)); } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioListener : Behaviour {}

    /// <summary>Prints what it plays; clips have no length here, so a played clip goes on playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("music " + clip + " started");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Log(string.Format("sound {0} volume {1:0.###}", clip, volumeScale));
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    }

    public class PhysicsMaterial2D : Object {}

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector2 velocity;
        public float angularVelocity;

        /// <summary>The object's z angle.</summary>
        public float rotation { get { return transform.eulerAngles.z; } }

        /// <summary>A force over one physics step changes the velocity.</summary>
        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }

        public void MoveRotation(float angle) { transform.eulerAngles = new Vector3(0, 0, angle); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>What the host hands to OnCollisionEnter2D and OnCollisionStay2D.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject gameObject, Vector2 relativeVelocity)
        {
            this.gameObject = gameObject;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; private set; }

        public Vector2 relativeVelocity { get; private set; }
    }

    public class Joint2D : Behaviour {}

    public enum JointLimitState2D { Inactive, LowerLimit, UpperLimit, EqualLimits }

    public struct JointAngleLimits2D
    {
        public float min { get; set; }

        public float max { get; set; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }

        public float maxMotorTorque { get; set; }
    }

    /// <summary>A holder: limitState stays as it is set.</summary>
    public class HingeJoint2D : Joint2D
    {
        public bool useLimits;
        public bool useMotor;
        public JointAngleLimits2D limits;
        public JointMotor2D motor;
        public JointLimitState2D limitState;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Setting isOn to a new value calls the listeners added to onValueChanged.</summary>
    public class Toggle : MonoBehaviour
    {
        private bool isOn_;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return isOn_; }
            set
            {
                if (value == isOn_) return;
                isOn_ = value;
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent
        {
            private readonly List<Action<bool>> listeners_ = new List<Action<bool>>();

            public void AddListener(Action<bool> call) { listeners_.Add(call); }

            public void Invoke(bool value)
            {
                foreach (Action<bool> call in listeners_) call(value);
            }
        }
    }
}
