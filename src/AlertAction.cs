/*
 * Plans a group alert: when danger is present, the action gathers every EnemyActor within range of
 * itself and requires a Player-tagged target to exist. After a fixed pause it tells each gathered
 * actor that is still within range to run its FleeGoal alert. The flock list is rebuilt during the
 * procedural check and read later in perform, so the check must run before perform.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlertAction : GoapAction {

    private bool alerted = false;
    public float pauseDuration = 2f;
    private float startTime = 0;
    public int actionId = 3;

    
    private List<GameObject> flock = new List<GameObject>();

    public AlertAction()
    {
        addPrecondition("dangerPresent", true);
        addEffect("alertGroup", true);
    }

    public override void reset()
    {
        alerted = false;
        startTime = 0;
    }

    public override bool isDone()
    {
        return alerted;
    }

    public override bool requiresInRange()
    {
        return true;
    }

    public override float getRange()
    {
        return range;
    }

    public override bool CheckRange(float dist, bool stationary)
    {
        return dist < range;
    }

    public override bool checkProceduralPrecondition(GameObject agent)
    {
        // Find All EnemyActors in range

        EnemyActor[] enemyActors = (EnemyActor[])EnemyActor.FindObjectsOfType(typeof(EnemyActor));
        target = GameObject.FindGameObjectWithTag("Player");
        // Cleared first so actors collected by an earlier check do not carry over into this plan.
        flock.Clear();
        foreach(EnemyActor enemyActor in enemyActors)
        {
            if (Vector3.Distance(enemyActor.transform.position, this.transform.position) < range)
                flock.Add(enemyActor.gameObject);
        }

        return (flock.Count > 0 && target != null);
    }
    
    public override bool perform(GameObject agent)
    {
        if (startTime == 0)
            startTime = Time.time;

        if (Time.time - startTime > pauseDuration)
        {
            foreach( GameObject enemy in flock)
            {
                // Rechecked because actors may have left range during the pause; actors without a
                // FleeGoal are skipped.
                if (Vector3.Distance(enemy.transform.position, this.transform.position) < range)
                {
                    FleeGoal fg = enemy.GetComponent<FleeGoal>();
                    if (fg != null)
                        fg.Alerted();
                }
            }
            
            alerted = true;
        }
        return true;
    }
}
