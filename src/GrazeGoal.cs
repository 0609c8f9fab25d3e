/*
 * Alternative goal that always takes over the plan with an eatVegetation goal and an isHungry
 * world fact, returning false so lower-priority goals are not consulted.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrazeGoal : AlternativeGoal {
    // Use this for initialization
    public GrazeGoal()
    {

    }	
    public override bool AddGoal(HashSet<KeyValuePair<string, object>> goal)
    {
        goal.Add(new KeyValuePair<string, object>("eatVegetation", true));
        return false;
    }    
    public override bool AddWorldData(HashSet<KeyValuePair<string, object>> worldData)
    {
        worldData.Add(new KeyValuePair<string, object>("isHungry", true));
        return false;
    }
}
