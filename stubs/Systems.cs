// Stand-in for the Unity engine's static services (Time, Input, Application, Screen, Debug) and its
// Android bridge: the device state is what the host sets, and every effect that has no screen,
// speaker, browser or phone here is one line in the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixed_;

        public static float timeScale { get; set; } = 1;

        public static float unscaledDeltaTime { get { return 0.02f; } }

        public static float fixedDeltaTime { get { return 0.02f; } }

        /// <summary>fixedDeltaTime inside FixedUpdate, else the frame's 0.02 s times timeScale.</summary>
        public static float deltaTime { get { return inFixed_ ? fixedDeltaTime : unscaledDeltaTime * timeScale; } }

        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>The device: the host sets what is held; Down and Up compare with the frame before.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly List<Touch> touches = new List<Touch>();
        private static readonly HashSet<KeyCode> lastKeys_ = new HashSet<KeyCode>();
        private static readonly bool[] lastMouseButtons_ = new bool[3];

        public static Vector3 mousePosition { get; set; }

        public static bool anyKey { get { return 0 < keys.Count || mouseButtons.Any(b => b); } }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys_.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys_.Contains(key); }

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }

        public static bool GetMouseButtonDown(int button) { return mouseButtons[button] && !lastMouseButtons_[button]; }

        internal static void EndFrame()
        {
            lastKeys_.Clear();
            lastKeys_.UnionWith(keys);
            mouseButtons.CopyTo(lastMouseButtons_, 0);
        }

        internal static void Reset()
        {
            keys.Clear();
            touches.Clear();
            mouseButtons[0] = mouseButtons[1] = mouseButtons[2] = false;
            EndFrame();
        }
    }

    public static class Application
    {
        private static string persistentDataPath_ = "savedata";
        internal static int persistentDataPathVersion_;

        public static int loadedLevel { get; internal set; }

        public static int targetFrameRate { get; set; }

        /// <summary>False unless the host makes a web build.</summary>
        public static bool isWebPlayer { get; set; }

        /// <summary>Set by the host; each setting counts as a new folder for what is read from it.</summary>
        public static string persistentDataPath
        {
            get { return persistentDataPath_; }
            set
            {
                persistentDataPath_ = value;
                persistentDataPathVersion_++;
            }
        }

        /// <summary>Applied at the end of the frame; at once between frames.</summary>
        public static void LoadLevel(int index)
        {
            if (Engine.inFrame_)
            {
                Engine.pendingLevel_ = index;
            }
            else
            {
                Engine.Load(index);
            }
        }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit", null);
            Engine.Log("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) { Engine.Log("open URL " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
    }

    public class AndroidJavaObject
    {
        private readonly string name_;

        public AndroidJavaObject(string name) { name_ = name; }

        public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)(object)new AndroidJavaObject(name_ + "." + fieldName); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Engine.Log("android " + name_ + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default(ReturnType);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) {}
    }
}
