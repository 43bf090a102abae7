/*
 * Wraps the game's persistent key-value preferences in typed properties: audio switches, preferred
 * button counts, tutorial and rating flags, usage counters in Stats, and per-setup on/off flags.
 * Each property reads or writes its key on every access instead of caching the value. Start
 * creates Stats and fills in default button counts for keys still at 0. The store is flushed when
 * the app pauses or quits.
 */
using UnityEngine;

public class Savedata : ImmortalGameObject
{
    public bool musicEnabled
    {
        get
        {
            // Stored as a disabled flag, so 0 reads as enabled and any other value turns music
            // off; the setter writes only 0 or 1.
            return (0 == PreviewLabs.Prefs.GetInt("Music disabled"));
        }
        set
        {
            PreviewLabs.Prefs.SetInt("Music disabled", (value) ? 0 : 1);
        }
    }

    public bool soundEffectsEnabled
    {
        get
        {
            return (0 == PreviewLabs.Prefs.GetInt("Sound effects disabled"));
        }
        set
        {
            PreviewLabs.Prefs.SetInt("Sound effects disabled", (value) ? 0 : 1);
        }
    }

    public int preferedButtonCount
    {
        get
        {
            // Start treats 0 as unset and replaces it with 2.
            return PreviewLabs.Prefs.GetInt("Prefered button count");
        }
        set
        {
            PreviewLabs.Prefs.SetInt("Prefered button count", value);
        }
    }

    public int preferedButtonCountMulti
    {
        get
        {
            return PreviewLabs.Prefs.GetInt("Prefered button count (multi)");
        }
        set
        {
            PreviewLabs.Prefs.SetInt("Prefered button count (multi)", value);
        }
    }

    public bool alreadySeenTutorial
    {
        get
        {
            // Any positive stored value counts as seen; the setter writes 1 or 0.
            return (0 < PreviewLabs.Prefs.GetInt("Already seen tutorial"));
        }
        set
        {
            PreviewLabs.Prefs.SetInt("Already seen tutorial", (value) ? 1 : 0);
        }
    }

    public bool hasRated
    {
        get
        {
            return (0 < PreviewLabs.Prefs.GetInt("Has rated"));
        }
        set
        {
            PreviewLabs.Prefs.SetInt("Has rated", (value) ? 1 : 0);
        }
    }
    
    /// <summary>
    /// Usage counters kept in the same preferences; the constructor raises a stored launch count of
    /// 0 to 1.
    /// </summary>
    public class Stats
    {
        public Stats()
        {
            if (0 == gameLaunchedCount)
            {
                gameLaunchedCount = 1;
            }
            if (0 == matchPlayedCount)
            {
                matchPlayedCount = 0;
            }
            if (0 == matchAgainstAIWonCount)
            {
                matchAgainstAIWonCount = 0;
            }
        }
        
        public int gameLaunchedCount
        {
            get
            {
                return PreviewLabs.Prefs.GetInt("Game launched count");
            }
            set
            {
                PreviewLabs.Prefs.SetInt("Game launched count", value);
            }
        }
        
        public int matchPlayedCount
        {
            get
            {
                return PreviewLabs.Prefs.GetInt("Match played count");
            }
            set
            {
                PreviewLabs.Prefs.SetInt("Match played count", value);
            }
        }

        public int matchAgainstAIWonCount
        {
            get
            {
                return PreviewLabs.Prefs.GetInt("Match against AI won count");
            }
            set
            {
                PreviewLabs.Prefs.SetInt("Match against AI won count", value);
            }
        }
    };
    public Stats stats;
    
    // Use this for initialization
    void Start()
    {
        // Stats is created here, so it stays null until this Start has run.
        stats = new Savedata.Stats();

         // Defaults are 2 buttons for one player and 1 for multiplayer, applied only while the
         // stored value is still 0.
         if (0 == preferedButtonCount)
        {
            preferedButtonCount = 2;
        }
        if (0 == preferedButtonCountMulti)
        {
            preferedButtonCountMulti = 1;
        }
    }
    
     /// <summary>
     /// The key is a fixed prefix plus the setup name, so setups that share a name also share one
     /// flag.
     /// </summary>
     public bool getSetupState(string name)
    {
        return (1 != PreviewLabs.Prefs.GetInt("Setup actived " + name)); // 1 means inactive, all other values mean active
    }

    public void setSetupState(string name, bool state)
    {
        PreviewLabs.Prefs.SetInt("Setup actived " + name, (state ? 2 : 1)); // 1 means disabled, 2 means enabled
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only going into pause triggers a flush; resuming passes false and writes nothing.
        if (pauseStatus)
        {
            PreviewLabs.Prefs.Flush();
        }
    }

    void OnApplicationQuit()
    {
        PreviewLabs.Prefs.Flush();
    }
}
