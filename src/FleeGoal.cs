/*
 * Alternative goal that, while bRunUpdate is set, looks for the Player object each frame and calls
 * Alerted when the player is in view or within detection radius. Once bRunUpdate is false, it
 * takes over the plan. It adds an escaped goal and an isScared world fact and returns false, so
 * lower goals are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class FleeGoal : AlternativeGoal
{
    public GameObject player;
    public CharacterStats stats;

    public FleeGoal()
    {
        
    }
    protected override void Start ()
    {
        base.Start();
        player = GameObject.FindGameObjectWithTag ("Player");
    }
    // Update is called once per frame
    void Update()
    {
        if (!bRunUpdate) return;
        if (player != null)
        {
            if (IsInFOV (player.transform))
            {
                Alerted ();
            }
            else if (IsInDetectionRadius (player.transform))
            {
                Alerted ();
            }
        }
    }
    public override bool AddGoal(HashSet<KeyValuePair<string, object>> goal)
    {
        if (!bRunUpdate)
        {
            goal.Add(new KeyValuePair<string, object>("escaped", true));
            print ("new goal");
            return false;
        }
        return true;
    }
    public override bool AddWorldData(HashSet<KeyValuePair<string, object>> worldData)
    {
        if (!bRunUpdate)
        {
            worldData.Add(new KeyValuePair<string, object>("isScared", true));
            return false;
        }
        return true;
    }
}
