/*
 * Alternative goal that always takes over the plan. It unconditionally adds an attackPlayer goal
 * and an isAttackReady fact and returns false, so no goal after it in priority order is consulted.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackWithinRangeGoal : AlternativeGoal
{
    [Header("Set detection radius to 0 to automatically attack regardless of distance")]
    public Combat combat;
    public Transform target;

    public AttackWithinRangeGoal()
    {

    }
    public override bool AddGoal(HashSet<KeyValuePair<string, object>> goal)
    {
        goal.Add(new KeyValuePair<string, object>("attackPlayer", true));
        return false;
    }
    public override bool AddWorldData(HashSet<KeyValuePair<string, object>> worldData)
    {
        worldData.Add(new KeyValuePair<string, object>("isAttackReady", true));
        return false;
    }
}
