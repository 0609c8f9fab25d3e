/*
 * Enemy actor that builds its GOAP world state and goal state from its AlternativeGoal components,
 * sorted by priority. Each build walks the goals in that order until one returns false, and the
 * result holds whatever entries were added up to that point. If every goal defers, default entries
 * are added. Start disables both the GoapAgent and this component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StandardEnemy : EnemyActor
{
    public AlternativeGoal [] alternativeGoals;

    public GoapAgent agent;
    public int jumpTypeId = 2;
	// Use this for initialization
	void Start () 
    {
        alternativeGoals = GetComponents<AlternativeGoal> ();
        // OrderBy is ascending and stable, so a lower priority value is consulted first and ties
        // keep component order.
        alternativeGoals = alternativeGoals.OrderBy (g=>g.priority).ToArray ();
        agent = GetComponent<GoapAgent>();
        agent.enabled = false;
        enabled = false;
	}	
    public override HashSet<KeyValuePair<string, object>> getWorldState()
    {
        HashSet<KeyValuePair<string, object>> world = new HashSet<KeyValuePair<string, object>>();
        bool bDeferToNextGoal;
        foreach (AlternativeGoal g in alternativeGoals)
        {
            bDeferToNextGoal = g.AddWorldData(world);
            if (!bDeferToNextGoal)
            {
                return world;
            }
        }
        // Fallback entries used when every goal defers.
        world.Add(new KeyValuePair<string, object>("isAttackReady", false));
        world.Add(new KeyValuePair<string, object>("isSafeDistanceFromTarget", false));
        return world;
    }
    public override HashSet<KeyValuePair<string, object>> createGoalState()
    {
        HashSet<KeyValuePair<string, object>> goal = new HashSet<KeyValuePair<string, object>>();        
        bool bDeferToNextGoal;
        foreach (AlternativeGoal g in alternativeGoals)
        {
            bDeferToNextGoal = g.AddGoal(goal);
            if (!bDeferToNextGoal)
            {
                return goal;
            }
        }
        // Default goal when no alternative takes over. For example, with only an AlertGoal that is
        // still watching, it returns true and this attackPlayer goal is used.
        goal.Add(new KeyValuePair<string, object>("attackPlayer", true));
        return goal;
    }
    /// <summary>
    /// Hands the end of a plan on to every goal, so they resume watching.
    /// </summary>
    public override void actionsFinished()
    {
        base.actionsFinished();
        foreach (AlternativeGoal g in alternativeGoals)
        {
            g.OnActionsFinished();
        }
    }
    public void Jump ()
    {
        if (HasMovement())
        {
            movement.PerformAction(jumpTypeId);
        }
    }
    /// <summary>
    /// Steers along dir at movement speed, as moveAgent does.
    /// </summary>
    public void Move (Vector3 dir)
    {
        ApplyMovement(dir.normalized * stats.movementSpeed);
    }
}
