/*
 * Alternative goal that reacts to being attacked: every hit reported by the sibling Combat starts
 * a coroutine that calls Alerted two seconds later. Once bRunUpdate is false, it adds an
 * attackPlayer goal and an isAttackReady fact. It then returns false, so goals after it are not
 * consulted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackWhenHitGoal : AlternativeGoal
{
    public Combat combat;

    public AttackWhenHitGoal()
    {

    }
    void Awake()
    {
        // Requires a Combat on the same object; without one this line throws before the
        // subscription is made.
        combat = GetComponent<Combat>();
        combat.OnAttacked += Attacked;
    }
    void Attacked(AttackBaseConfig config, GameObject go)
    {
        StartCoroutine(Activate());
    }
    IEnumerator Activate()
    {
        yield return new WaitForSeconds (2);
        Alerted();
    }
    public override bool AddGoal(HashSet<KeyValuePair<string, object>> goal)
    {
        if (!bRunUpdate)
        {
            goal.Add(new KeyValuePair<string, object>("attackPlayer", true));
            return false;
        }
        return true;
    }
    public override bool AddWorldData(HashSet<KeyValuePair<string, object>> worldData)
    {
        if (!bRunUpdate)
        {
            worldData.Add(new KeyValuePair<string, object>("isAttackReady", true));
            return false;
        }
        return true;
    }
}
