// The example host: starts the game as Unity's player would, with the build options, and plays the
// device and the physics from commands, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Console host: reads one command a line and plays them against the engine, keeping the pending
/// keys, pointer points and scripted contacts in the three static collections below.
/// </summary>
public static class Host
{
    /// <summary>
    /// One scripted contact between a and b, delivered on `steps` physics steps; `entered` records
    /// whether the first message has already gone out.
    /// </summary>
    private class Hit
    {
        public GameObject a, b;
        public float speed;
        public int steps;
        public bool entered;
    }

    /// <summary>
    /// Keys the "key" command queued, each with the number of frames it still reads as pressed;
    /// wait_ counts each down and drops it at zero.
    /// </summary>
    private static readonly Dictionary<KeyCode, int> keys_ = new Dictionary<KeyCode, int>();
    /// <summary>
    /// Mouse positions, one taken per frame by wait_; the button reads as held only while this
    /// queue is non-empty.
    /// </summary>
    private static readonly Queue<Vector3> pointer_ = new Queue<Vector3>();
    /// <summary>
    /// Contacts that deliverHits_ sends on each physics step until their steps run out.
    /// </summary>
    private static readonly List<Hit> hits_ = new List<Hit>();

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // An exception from one command is only logged, so a bad line does not end the session
            // and the next line is still read.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Engine.Log(e.Message);
            }
        }
        // Reached when input ends or the game quit; Run guards on Engine.quit, so Application.Quit
        // is called at most once here.
        Run("quit");
    }

    /// <summary>Options: --demo, --web, --data DIR. Loads level 0.</summary>
    public static void Start(string[] args)
    {
        // Clearing every static collection lets Start run again in one process without leftovers
        // from an earlier run.
        Engine.Reset();
        keys_.Clear();
        pointer_.Clear();
        hits_.Clear();
        Scenes.clicks.Clear();
        Scenes.demo = args.Contains("--demo");
        Application.isWebPlayer = args.Contains("--web");
        int data = Array.IndexOf(args, "--data");
        // Without --data, saves go under "savedata"; with it, the argument after the flag is the
        // directory.
        Application.persistentDataPath = 0 <= data ? args[data + 1] : "savedata";
        // The engine calls this hook on each physics step, which is where scripted hits reach the
        // objects.
        Engine.physicsStep = deliverHits_;
        // The level builders must be registered before LoadLevel(0) can build level 0.
        Scenes.Register();
        Application.LoadLevel(0);
    }

    /// <summary>Input commands set what happens over the coming frames; only wait runs frames.</summary>
    public static void Run(string line)
    {
        // Runs of spaces split as one, so blank lines and lines starting with # do nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (0 == w.Length || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "wait":
                wait_(int.Parse(w[1]));
                break;
            case "key":
                // "key Space 3" holds Space for the next three frames; the count defaults to 1,
                // and a repeat replaces what was left.
                keys_[Enum.Parse<KeyCode>(w[1])] = 2 < w.Length ? int.Parse(w[2]) : 1;
                break;
            case "tap":
                tap_(find_(w[1]));
                break;
            case "hold":
                press_(screenPoint_(find_(w[1])), int.Parse(w[2]));
                break;
            case "swipe":
                swipe_(w[1]);
                break;
            case "move":
                find_(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0);
                break;
            case "hit":
                // hit A B [SPEED] [STEPS]; SPEED and STEPS both default to 1.
                hits_.Add(new Hit { a = find_(w[1]), b = find_(w[2]), speed = 3 < w.Length ? float.Parse(w[3]) : 1, steps = 4 < w.Length ? int.Parse(w[4]) : 1 });
                break;
            case "background":
                // Pause is sent before focus on the way out, and the reverse order on the way
                // back.
                Engine.Broadcast("OnApplicationPause", true);
                Engine.Broadcast("OnApplicationFocus", false);
                break;
            case "foreground":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                break;
            case "show":
                show_(find_(w[1]));
                break;
            case "quit":
                if (!Engine.quit) Application.Quit();
                break;
            default:
                throw new ArgumentException("unknown command: " + line);
        }
    }

    private static void wait_(int frames)
    {
        // Stops early once the game quits, so no frames run after Application.Quit.
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Input.keys.Clear();
            // Copied to a list because counts change and keys are removed while looping; a key
            // queued for 2 is present on two frames and removed after the second.
            foreach (KeyCode key in keys_.Keys.ToList())
            {
                Input.keys.Add(key);
                if (0 == --keys_[key]) keys_.Remove(key);
            }
            // On the frame after the last queued point the button reads released, while
            // mousePosition stays at that last point.
            Input.mouseButtons[0] = 0 < pointer_.Count;
            if (0 < pointer_.Count) Input.mousePosition = pointer_.Dequeue();
            Engine.Step();
        }
    }

    /// <summary>NAME, or NAME#k for the k-th object of that name, active ones first.</summary>
    private static GameObject find_(string name)
    {
        string[] parts = name.Split('#');
        // "Ball#2" gives index 1; a plain "Ball" gives index 0.
        int index = 1 < parts.Length ? int.Parse(parts[1]) - 1 : 0;
        // Sorting by the bool puts active objects ahead of inactive ones; past the end no object
        // is found and the command throws.
        GameObject found = Engine.objects.Where(g => g.name == parts[0]).OrderByDescending(g => g.activeInHierarchy).ElementAtOrDefault(index);
        if (!found) throw new ArgumentException("no object named " + name);
        return found;
    }

    private static Vector3 screenPoint_(GameObject g) { return Camera.allCameras[0].WorldToScreenPoint(g.transform.position); }

    // The mouse is held at the queued points, one a frame, and released after the last.
    private static void press_(Vector3 point, int frames)
    {
        // Points are appended behind any already queued, so consecutive taps and holds play one
        // after another.
        for (int i = 0; i < frames; i++) pointer_.Enqueue(point);
    }

    // Like a finger, only on an object active in the hierarchy.
    private static void tap_(GameObject g)
    {
        // Toggles are flipped and registered click handlers called at once; anything else becomes
        // a one-frame press that the next wait plays.
        if (!g.activeInHierarchy) return;
        Toggle toggle = g.GetComponent<Toggle>();
        if (toggle)
        {
            toggle.isOn = !toggle.isOn;
        }
        else if (Scenes.clicks.TryGetValue(g, out Action click))
        {
            click();
        }
        else
        {
            press_(screenPoint_(g), 1);
        }
    }

    // Across the middle of the screen, 360 pixels in five frames.
    private static void swipe_(string direction)
    {
        Vector2 d = direction switch
        {
            "left" => new Vector2(-1, 0),
            "right" => new Vector2(1, 0),
            "up" => new Vector2(0, 1),
            "down" => new Vector2(0, -1),
            _ => throw new ArgumentException("no swipe " + direction),
        };
        // i runs from -2 to 2, giving offsets -180, -90, 0, 90 and 180 pixels along d, one a
        // frame; that 360-pixel move is larger than Swipable's default threshold of 100.
        for (int i = -2; i <= 2; i++) press_(new Vector3(Screen.width / 2 + d.x * 90 * i, Screen.height / 2 + d.y * 90 * i, 0), 1);
    }

    // Each physics step: OnCollisionEnter2D on both objects the first time, OnCollisionStay2D after.
    private static void deliverHits_()
    {
        // Iterates over a copy because finished hits are removed from hits_ in the loop.
        foreach (Hit h in hits_.ToList())
        {
            string message = h.entered ? "OnCollisionStay2D" : "OnCollisionEnter2D";
            // Set before the null check, so a hit whose object was destroyed still counts down and
            // is removed.
            h.entered = true;
            if (h.a && h.b)
            {
                h.a.SendMessage(message, new Collision2D(h.b, new Vector2(0, h.speed)));
                // Each side gets the other object and an opposite vertical velocity: a gets (0,
                // speed), b gets (0, -speed).
                h.b.SendMessage(message, new Collision2D(h.a, new Vector2(0, -h.speed)));
            }
            // STEPS 1 sends only the enter message; STEPS 3 sends enter, stay, stay; zero or less
            // still delivers once.
            if (0 >= --h.steps) hits_.Remove(h);
        }
    }

    private static void show_(GameObject g)
    {
        SpriteRenderer r = g.GetComponent<SpriteRenderer>();
        // The sprite shows as null when there is no renderer or it is disabled, and alpha shows as
        // 1 when there is no renderer.
        Engine.Log(string.Format("{0}: active {1}, position {2}, angle {3:0.#}, scale {4}, sprite {5}, alpha {6:0.##}",
            g.name, g.activeInHierarchy, g.transform.position, g.transform.eulerAngles.z, g.transform.localScale,
            r && r.enabled ? r.sprite : null, r ? r.color.a : 1));
    }
}
