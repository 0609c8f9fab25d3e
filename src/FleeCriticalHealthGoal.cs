/*
 * Alternative goal that takes over the plan while the sibling CharacterStats health is below
 * healthThreshold; it then adds an isAttackReady goal and returns false. At or above the threshold
 * it defers to later goals. It never adds world data and does nothing when actions finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class FleeCriticalHealthGoal : AlternativeGoal {
    public CharacterStats stats;
    public GoapAgent agent;
    public float healthThreshold = 50f;
    // Use this for initialization
    public FleeCriticalHealthGoal()
    {

    }    
    void Start () 
    {	
        stats = GetComponent<CharacterStats>();
    }	
    public override bool AddGoal(HashSet<KeyValuePair<string, object>> goal)
    {
        if (stats.health < healthThreshold) {
            
            goal.Add(new KeyValuePair<string, object>("isAttackReady", true));
            print ("new goal");
            return false;
        }
        return true;
    }    
    public override bool AddWorldData(HashSet<KeyValuePair<string, object>> worldData)
    {
        return true;
    }
    public override void OnActionsFinished()
    {
    }
}
