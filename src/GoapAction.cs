using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base for every planner action. Preconditions and effects are key/value pairs that subclasses add
/// in their own constructors. Those constructors run after this one, so both sets already exist by
/// then.
/// </summary>
public abstract class GoapAction : MonoBehaviour
{
    private HashSet<KeyValuePair<String, object>> preconditions;
    private HashSet<KeyValuePair<String, object>> effects;

    private bool inRange = false;

    /* The cost of performing the action. 
     * Figure out a weight that suits the action. 
     * Changing it will affect what actions are chosen during planning.*/
    public float cost = 1f;

    /**
     * An action often has to perform on an object. This is that object. Can be null. 
     */
    public GameObject target;
    public float range = 1f;

    public GoapAction()
    {
        preconditions = new HashSet<KeyValuePair<String, object>>();
        effects = new HashSet<KeyValuePair<String, object>>();
    }

    /// <summary>
    /// Clears the in-range flag and the target before the subclass reset, so the next plan starts
    /// with no leftover target.
    /// </summary>
    public void doReset()
    {
        inRange = false;
        target = null;
        reset();
    }

    /**
     * Reset any variables that need to be reset before planning happens again.
     */
    public abstract void reset();

    /**
     * Is the action done?
     */
    public abstract bool isDone();

    /**
     * Procedurally check if this action can run. Not all actions
     * will need this, but some might.
     */
    public abstract bool checkProceduralPrecondition(GameObject agent);

    /**
     * Run the action.
     * Returns True if the action performed successfully or false
     * if something happened and it can no longer perform. In this case
     * the action queue should clear out and the goal cannot be reached.
     */
    public abstract bool perform(GameObject agent);


    /**
     * Does this action need to be within range of a target game object?
     * If not then the moveTo state will not need to run for this action.
     */
    public abstract bool requiresInRange();

    /**
     * Are we in range of the target?
     * The MoveTo state will set this and it gets reset each time this action is performed.
     */
    public bool isInRange()
    {
        return inRange;
    }

    public void setInRange(bool inRange)
    {
        this.inRange = inRange;
    }

    /// <summary>
    /// By default the action is in range only when strictly closer than getRange(). The stationary
    /// flag is ignored here, and subclasses may use it.
    /// </summary>
    public virtual bool CheckRange(float dist, bool stationary)
    {
        return (dist < getRange());
    }

    public abstract float getRange();

    /**
     * Implement this function to get the movement direction for this
     * action instead of just defaulting to the direction to the target.
     * Example: Fleeing
     */
    public virtual Vector3 GetMovementDirection(GameObject agent)
    {
        // Default to the target
        Vector3 dir = target.transform.position - agent.transform.position;
        // Height is dropped so the direction stays horizontal and a height gap does not tilt
        // movement.
        dir.y = 0f;

        return dir;
    }

    /**
     * Overriden in cases where the action doesn't need to move to anything
     * e.g. JumpBack
     */
    public virtual Vector3 GetTargetDirection(GameObject agent)
    {
        // Default to the target
        Vector3 dir = target.transform.position - agent.transform.position;
        dir.y = 0f;

        return dir;
    }


    /// <summary>
    /// Each key/value pair is stored on its own. The same key with a different value adds a second
    /// pair, and an identical pair is stored once.
    /// </summary>
    public void addPrecondition(string key, object value)
    {
        preconditions.Add(new KeyValuePair<string, object>(key, value));
    }


    public void removePrecondition(string key)
    {
        // If several pairs share the key, only the last one visited is removed. If none matches,
        // remove stays at default and nothing is removed.
        KeyValuePair<string, object> remove = default(KeyValuePair<string, object>);
        foreach (KeyValuePair<string, object> kvp in preconditions)
        {
            if (kvp.Key.Equals(key))
                remove = kvp;
        }
        if (!default(KeyValuePair<string, object>).Equals(remove))
            preconditions.Remove(remove);
    }

    public void addEffect(string key, object value)
    {
        effects.Add(new KeyValuePair<string, object>(key, value));
    }


    public void removeEffect(string key)
    {
        KeyValuePair<string, object> remove = default(KeyValuePair<string, object>);
        foreach (KeyValuePair<string, object> kvp in effects)
        {
            if (kvp.Key.Equals(key))
                remove = kvp;
        }
        if (!default(KeyValuePair<string, object>).Equals(remove))
            effects.Remove(remove);
    }

    public HashSet<KeyValuePair<string, object>> Preconditions
    {
        get
        {
            return preconditions;
        }
    }

    public HashSet<KeyValuePair<string, object>> Effects
    {
        get
        {
            return effects;
        }
    }


    /**
 * A helper function for procedural precondition checking.
 * Returns the closest object with from the array.
 */

    public T FindNearest<T>(GameObject agent, T[] array) where T : MonoBehaviour
    {
        // Returns null for an empty array. Ties keep the earlier element because the comparison is
        // strict.
        T ret = null;
        float dist = 0;

        foreach (T p in array)
        {
            if (ret == null) // Take first valid object
            {
                ret = p;
                dist = (p.gameObject.transform.position - agent.transform.position).magnitude;
            }
            else
            {
                float d = (p.gameObject.transform.position - agent.transform.position).magnitude;
                if (d < dist) // if we find something closer, take that instead
                {
                    ret = p;
                    dist = d;
                }
            }
        }
        return ret;
    }

    public T FindNearest<T>(GameObject agent) where T : MonoBehaviour
    {
        // Searches every active object of type T in the scene on each call.
        return (FindNearest<T>(agent, FindObjectsOfType<T>()));
    }

    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, range);
    }
}
