using System.Collections.Generic;

/// <summary>
/// What a GoapAgent asks of its data provider: the world and goal to plan for, the plan's
/// progress, and movement toward an action's target.
/// </summary>
public interface IGoap
{
    HashSet<KeyValuePair<string, object>> getWorldState();

    HashSet<KeyValuePair<string, object>> createGoalState();

    void planFailed(HashSet<KeyValuePair<string, object>> failedGoal);

    void planFound(HashSet<KeyValuePair<string, object>> goal, Queue<GoapAction> actions);

    void actionsFinished();

    void planAborted(GoapAction aborter);

    /// <summary>
    /// Moves toward the action's target; true once in range.
    /// </summary>
    bool moveAgent(GoapAction nextAction);
}
