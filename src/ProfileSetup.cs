/*
 * Keeps the list of game setups, trims it to demo-enabled ones in demo mode, and tracks which
 * setups are switched on using saved state. Awake loads each setup's on/off flag from Savedata and
 * counts the active ones. getDefaultProfile and getRandomProfile pick among active setups and
 * record the pick in lastSelectedProfile_, which getRandomProfile uses to avoid giving the same
 * setup twice in a row. setSetupState writes a change to Savedata, reads it back, and adjusts
 * activatedCount_ so the count follows the flags.
 */
using UnityEngine;
using System.Linq; // For ToArray
using System;

public class ProfileSetup : ImmortalGameObject 
{
    public Savedata savedata;

    [System.Serializable]
    public class Profile
    {
        public string name;
        public Sprite icon;
        public enum Ball { football, tennis, beachball, steel, zombieHead }
        public enum Planet { Earth, Ice, Moon }
        public enum Head { on, off }
        public enum Movement { normal, acrobatic }
        public enum Side { normal, mirrored }
        public Ball ball;
        public Planet planet;
        public Head head;
        public Movement movement;
        public Side side;
        public bool availableInDemo;
        public bool activated = true;
    }
    public Profile[] profiles;

    /// <summary>
    /// Number of setups whose activated flag is set; getRandomProfile uses it to choose between the
    /// single-setup path and the redraw loop.
    /// </summary>
    private int activatedCount_ = 0;
    /// <summary>
    /// -1 means nothing has been picked yet, so the first random draw can land on any active setup.
    /// </summary>
    private int lastSelectedProfile_ = -1;

    protected override void Awake () 
    {
        base.Awake ();

        // Requires an object tagged General Game Script, with a GeneralGameScript component, to
        // exist during Awake.
        bool demoMode = GameObject.FindWithTag("General Game Script").GetComponent<GeneralGameScript>().demoMode;
        if (demoMode)
        {
            profiles = profiles.Where(profile => true == profile.availableInDemo).ToArray();
        }

        // Checked after filtering, so a demo with no demo-enabled setups fails here.
        if (0 == profiles.Length)
        {
            throw new Exception("Not enough profiles");
        }

        for (int i = 0; i < profiles.Length; i++)
        {
            profiles[i].activated = savedata.getSetupState(profiles[i].name);
            if (profiles[i].activated)
            {
                activatedCount_++;
            }
        }

        // Saved states may leave none of these setups on (a demo keeps only some), so the first
        // one stays on.
        if (0 == activatedCount_)
        {
            profiles[0].activated = true;
            activatedCount_ = 1;
        }
    }

    /// <summary>
    /// Returns the first active setup in list order and marks it as the last pick, so a later
    /// random pick avoids it when another setup is on.
    /// </summary>
    public Profile getDefaultProfile()
    {
        for (int i = 0; i < profiles.Length; i++)
        {
            if (profiles[i].activated)
            {
                lastSelectedProfile_ = i;
                return profiles[i];
            }
        }
        return null;
    }

    /// <summary>
    /// With only one setup on, the redraw loop below could not move off it once it was the last
    /// pick, so the single active setup is returned directly.
    /// </summary>
    public Profile getRandomProfile()
    {
        if (1 == activatedCount_)
        {
            for (int i = 0; i < profiles.Length; i++)
            {
                if (profiles[i].activated)
                {
                    lastSelectedProfile_ = i;
                    return profiles[i];
                }
            }
            return null;
        }

        int r;
        if (0 != profiles.Length)
        {
            // Redraws until it hits an activated setup other than the last one; Awake and
            // setSetupState keep at least one on.
            for (r = UnityEngine.Random.Range(0, profiles.Length); lastSelectedProfile_ == r || !profiles[r].activated; r = UnityEngine.Random.Range(0, profiles.Length))
            {}
        }
        else
        {
            r = UnityEngine.Random.Range(0, profiles.Length);
        }
        lastSelectedProfile_ = r;
        return profiles[r];
    }

    /// <summary>
    /// Refuses any change while at most one setup is on and the named setup reads as on, which
    /// keeps the last active setup on. A name not found in the list also returns false, and nothing
    /// is written.
    /// </summary>
    public bool setSetupState(string name, bool state)
    {
        if (1 >= activatedCount_ && savedata.getSetupState(name))
        {
            return false;
        }

        for (int i = 0; i < profiles.Length; i++)
        {
            if (name == profiles[i].name)
            {
                bool wasActivated = profiles[i].activated;
                savedata.setSetupState(name, state);
                // Reads the flag back from Savedata so the flag in memory matches the stored
                // value.
                profiles[i].activated = savedata.getSetupState(name);
                // Only a real change moves the count.
                if (wasActivated != profiles[i].activated)
                {
                    // Example: turning on a setup that was off moves the count from 2 to 3, while
                    // asking to turn on one that is already on leaves the count at 2.
                    activatedCount_ += (state ? 1 : -1);
                }
                return true;
            }
        }
        return false;
    }

    public bool getSetupState(string name)
    {
        return savedata.getSetupState(name);
    }
}
