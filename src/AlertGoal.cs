/*
 * Alternative goal that watches for the object tagged Player while bRunUpdate is set. On the first
 * frame the player is in its field of view or detection radius, it stops watching and cancels the
 * agent's current goal so planning restarts. From then on it adds an alertGroup goal and a
 * dangerPresent world fact, and returns false so StandardEnemy stops asking later goals.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlertGoal : AlternativeGoal
{
    [Header ("Set detection radius to 0 to automatically attack regardless of distance")]
    public Combat combat;
    public GameObject player;

    public AlertGoal()
    {

    }
    void Awake ()
    {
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
                bRunUpdate = false;
                agent.cancelCurrentGoal();
            }
            else if (IsInDetectionRadius (player.transform))
            {
                bRunUpdate = false;
                agent.cancelCurrentGoal();
            }
        }
    }
    public override bool AddGoal(HashSet<KeyValuePair<string, object>> goal)
    {
        if (!bRunUpdate)
        {
            goal.Add(new KeyValuePair<string, object>("alertGroup", true));
            return false;
        }
        return true;
    }
    public override bool AddWorldData(HashSet<KeyValuePair<string, object>> worldData)
    {
        if (!bRunUpdate)
        {
            worldData.Add(new KeyValuePair<string, object>("dangerPresent", true));
            return false;
        }
        return true;
    }
}
