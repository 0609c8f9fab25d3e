using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Finds the cheapest sequence of actions that takes the world state to the goal. A precondition
/// holds when the state has its key with an equal value; an effect sets its key's value.
/// </summary>
public class GoapPlanner
{
    /// <summary>
    /// Resets every action and keeps those whose procedural precondition holds. Returns the queue
    /// with the lowest total cost whose preconditions hold in turn from worldState and whose
    /// effects make every pair of the goal hold, or null when there is none. Each action is used
    /// at most once in a plan.
    /// </summary>
    public Queue<GoapAction> plan(GameObject agent,
                                  HashSet<GoapAction> availableActions,
                                  HashSet<KeyValuePair<string, object>> worldState,
                                  HashSet<KeyValuePair<string, object>> goal)
    {
        foreach (GoapAction a in availableActions)
        {
            a.doReset();
        }

        HashSet<GoapAction> usableActions = new HashSet<GoapAction>();
        foreach (GoapAction a in availableActions)
        {
            if (a.checkProceduralPrecondition(agent))
                usableActions.Add(a);
        }

        Node cheapest = null;
        buildGraph(new Node(null, 0, worldState, null), usableActions, goal, ref cheapest);
        if (cheapest == null)
        {
            return null;
        }

        List<GoapAction> result = new List<GoapAction>();
        for (Node n = cheapest; n.action != null; n = n.parent)
        {
            result.Insert(0, n.action);
        }
        return new Queue<GoapAction>(result);
    }

    void buildGraph(Node parent, HashSet<GoapAction> usableActions, HashSet<KeyValuePair<string, object>> goal, ref Node cheapest)
    {
        foreach (GoapAction action in usableActions)
        {
            if (!inState(action.Preconditions, parent.state))
                continue;

            Node node = new Node(parent, parent.runningCost + action.cost, populateState(parent.state, action.Effects), action);
            if (inState(goal, node.state))
            {
                // On equal cost the plan found first is kept.
                if (cheapest == null || node.runningCost < cheapest.runningCost)
                    cheapest = node;
            }
            else
            {
                HashSet<GoapAction> rest = new HashSet<GoapAction>(usableActions);
                rest.Remove(action);
                buildGraph(node, rest, goal, ref cheapest);
            }
        }
    }

    static bool inState(HashSet<KeyValuePair<string, object>> test, HashSet<KeyValuePair<string, object>> state)
    {
        return test.All(t => state.Any(s => s.Key == t.Key && Equals(s.Value, t.Value)));
    }

    static HashSet<KeyValuePair<string, object>> populateState(HashSet<KeyValuePair<string, object>> state, HashSet<KeyValuePair<string, object>> effects)
    {
        HashSet<KeyValuePair<string, object>> result = new HashSet<KeyValuePair<string, object>>(state);
        foreach (KeyValuePair<string, object> change in effects)
        {
            result.RemoveWhere(s => s.Key == change.Key);
            result.Add(change);
        }
        return result;
    }

    class Node
    {
        public Node parent;
        public float runningCost;
        public HashSet<KeyValuePair<string, object>> state;
        public GoapAction action;

        public Node(Node parent, float runningCost, HashSet<KeyValuePair<string, object>> state, GoapAction action)
        {
            this.parent = parent;
            this.runningCost = runningCost;
            this.state = state;
            this.action = action;
        }
    }
}
