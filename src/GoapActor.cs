using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Adapter between the GOAP agent and the character's Movement; subclasses supply goal and world
/// state.
/// </summary>
public abstract class GoapActor : MonoBehaviour, IGoap
{
    public Movement movement;

    public CharacterStats stats;
    public GameObject collidedWithAction;
    public bool bDebugLogging;
    public int walkTypeId = 1;
    
    /// <summary>
    /// Protected and named Awake so subclasses that declare their own Awake hide it; such
    /// subclasses must call it.
    /// </summary>
    protected void Awake ()
    {
        movement = GetComponent<Movement>();
        stats = GetComponent<CharacterStats>();
    }

    //implement this method in child classes to augment goal state in goap agent class
    public abstract HashSet<KeyValuePair<string, object>> createGoalState ();
    public abstract HashSet<KeyValuePair<string, object>> getWorldState();



    /// <summary>
    /// Left empty on purpose: the same goal is retried at once with no change in world state.
    /// </summary>
    public void planFailed(HashSet<KeyValuePair<string, object>> failedGoal)
    {
        // Not handling this here since we are making sure our goals will always succeed.
        // But normally you want to make sure the world state has changed before running
        // the same goal again, or else it will just fail.
    }

    public void planFound(HashSet<KeyValuePair<string, object>> goal, Queue<GoapAction> actions)
    {
        // Yay we found a plan for our goal
        if (bDebugLogging)
        {
            Debug.Log("<color=green>Plan found</color> " + GoapAgent.prettyPrint(actions));
        }
    }
    
    public virtual void actionsFinished()
    {
        // Everything is done, we completed our actions for this goal. Hooray!
        if (bDebugLogging)
        {
            Debug.Log("<color=blue>Actions completed</color>");
        }
    }
    
    public void planAborted(GoapAction aborter)
    {
        // An action bailed out of the plan. State has been reset to plan again.
        // Take note of what happened and make sure if you run the same goal again
        // that it can succeed.
        if (bDebugLogging)
        {
            Debug.Log("<color=red>Plan Aborted</color> " + GoapAgent.prettyPrint(aborter));
        }
    }
    
    /// <summary>
    /// Called each frame until it returns true; true marks the action as in range and stops
    /// movement.
    /// </summary>
    public bool moveAgent(GoapAction nextAction)
    {
        // move towards the NextAction's target
        Vector3 v = nextAction.GetMovementDirection (gameObject);
        // Distance is taken before normalising; the range check needs the raw length.
        float dist = v.magnitude;
        // Without an enabled Movement the agent cannot travel, so CheckRange receives that flag.
        bool bInRange = nextAction.CheckRange(dist, !HasMovement());
        v.Normalize();

        // A collision with the action's target counts as arrival even when the range check fails.
        if (bInRange || collidedWithAction == nextAction.target)
        {
            // we are at the target location, we are done
            ApplyMovement (Vector3.zero);
            nextAction.setInRange(true);
            collidedWithAction = null;
            return true;
        }
        else
        {
            // Collision state is cleared each frame, so only a contact in the latest frame counts.
            collidedWithAction = null;
			ApplyMovement (v.normalized * stats.movementSpeed);
            return false;
        }
    }
    /// <summary>
    /// Fired by a message from elsewhere; records the object touched for the next moveAgent call.
    /// </summary>
    void CollidedWithAction (GameObject other)
    {
        collidedWithAction = other;
    }
    protected void ApplyMovement (Vector3 v)
    {
        if (HasMovement())
        {
            movement.SetInput (v, false);
            movement.PerformAction (walkTypeId);
        }
        else
        {
            // Without Movement the agent only turns toward the direction, at rate 15, and never
            // moves.
            Movement.FaceMovementDirection (v, gameObject, 15f);
        }
    }
    protected virtual void ApplyAvoidance (ref Vector3 v)
    {
    }
    protected bool HasMovement ()
    {
        return movement != null && movement.enabled;
    }
}
