/*
 * Holds the team sprite sets, trims them to demo-enabled teams in demo mode, and hands out a
 * random team. When more than one team exists, the team differs from the previous pick.
 */
using UnityEngine;
using System.Linq; // For ToArray
using System;

public class TeamConfig : ImmortalGameObject 
{
    [System.Serializable]
    public class Team
    {
        public string name;
        public Sprite logo;
        public Sprite[] heads;
        public Sprite body;
        public Sprite leftHand;
        public Sprite rightHand;
        public Sprite leftFoot;
        public Sprite rightFoot;
        public bool availableInDemo;
    }
    public Team[] teams;

    /// <summary>
    /// -1 before the first pick, so no index is excluded on that draw.
    /// </summary>
    private int lastTeamIdx_ = -1;

    protected override void Awake () 
    {
        base.Awake ();

        bool demoMode = GameObject.FindWithTag("General Game Script").GetComponent<GeneralGameScript>().demoMode;
        if (demoMode)
        {
            teams = teams.Where(team => true == team.availableInDemo).ToArray();
        }

        if (0 == teams.Length)
        {
            throw new Exception("Not enough teams");
        }
    }

    public TeamConfig.Team getRandomTeam()
    {
        if (1 == teams.Length)
        {
            return teams[0];
        }
        
        // A draw equal to the last index moves to the next index and wraps past the end. With 3
        // teams and a last pick of 2, a draw of 2 becomes 3 and then 0.
        int r = UnityEngine.Random.Range(0, teams.Length);
        if (r == lastTeamIdx_)
        {
            r++;
        }
        if (teams.Length <= r)
        {
            r-= teams.Length;
        }
        lastTeamIdx_ = r;

        return teams[r];
    }
}
