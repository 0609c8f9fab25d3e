using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs a stack of states. Idle plans. PerformAction runs the head of the queue. MoveTo is pushed
/// on top of PerformAction and pops back to it.
/// </summary>
public sealed class GoapAgent : MonoBehaviour {

	public bool bDebugLogging;
    public bool bIsMoving = false;

	private FSM stateMachine;

	private FSM.FSMState idleState; // finds something to do
	private FSM.FSMState moveToState; // moves to a target
	private FSM.FSMState performActionState; // performs an action

	private HashSet<GoapAction> availableActions;
	private Queue<GoapAction> currentActions;

	private IGoap dataProvider; // this is the implementing subclass
	private GoapPlanner planner;




    /// <summary>
    /// Actions are loaded after idle is pushed. That is fine because the idle state first runs in
    /// Update, which comes after Start.
    /// </summary>
    void Start () {
		stateMachine = new FSM ();
		availableActions = new HashSet<GoapAction>();
		currentActions = new Queue<GoapAction> ();
		planner = new GoapPlanner ();
		findDataProvider ();
		createIdleState ();
		createMoveToState ();
		createPerformActionState ();
		stateMachine.pushState (idleState);
		loadActions ();
	}


	void Update () {
        stateMachine.Update(this.gameObject);
	}

	public void addAction(GoapAction a) {
		availableActions.Add (a);
	}

	public GoapAction getAction(Type action) {
		foreach (GoapAction g in availableActions) {
			if (g.GetType().Equals(action))
				return g;
		}
		return null;
	}

	/// <summary>
	/// The planAborted callback gets the current head action, if there is one. Then the top state
	/// is replaced with idle.
	/// </summary>
	public void cancelCurrentGoal() {
		if (currentActions.Count > 0) {
			dataProvider.planAborted(currentActions.Peek());
		}
		stateMachine.popState ();
		stateMachine.pushState (idleState);
	}

	public void removeAction(GoapAction action) {
		availableActions.Remove (action);
	}

	private bool hasActionPlan() {
		return currentActions.Count > 0;
	}

	private void createIdleState() {
		idleState = (fsm, gameObj) => {
			// GOAP planning

			// get the world state and the goal we want to plan for
			HashSet<KeyValuePair<string,object>> worldState = dataProvider.getWorldState();
			HashSet<KeyValuePair<string,object>> goal = dataProvider.createGoalState();

			// Plan
			Queue<GoapAction> plan = planner.plan(gameObject, availableActions, worldState, goal);
			if (plan != null) {
				// we have a plan, hooray!
				currentActions = plan;
				dataProvider.planFound(goal, plan);

				// Swaps idle for PerformAction, which starts on the next Update.
				fsm.popState(); // move to PerformAction state
				fsm.pushState(performActionState);

			} else {
                if (bDebugLogging)
				    Debug.Log("<color=orange>Failed Plan:</color>" + prettyPrint(goal));
				dataProvider.planFailed(goal);
				// On failure idle replaces itself, so planning is tried again every frame until a
				// plan is found.
				fsm.popState(); // move back to IdleAction state
				fsm.pushState(idleState);
			}

		};
	}

	private void createMoveToState() {
		moveToState = (fsm, gameObj) => {
			if (!hasActionPlan()) {
				// no actions to perform
                if (bDebugLogging)
				    Debug.Log("<color=red>Done actions</color>");
				fsm.popState ();
				fsm.pushState (idleState);
				dataProvider.actionsFinished ();
                bIsMoving = false;
                return;
			}

			GoapAction action = currentActions.Peek ();
			if (action.requiresInRange() && action.target == null) {
                if (bDebugLogging)
				    Debug.Log("<color=red>Fatal error:</color> Action requires a target but has none. Planning failed. You did not assign the target in your Action.checkProceduralPrecondition()");
				// Two pops are needed because MoveTo sits on top of PerformAction.
				fsm.popState (); // move
				fsm.popState (); // perform
				fsm.pushState (idleState);
                bIsMoving = false;
                return;
			}

            // When moveAgent reports arrival, MoveTo pops and PerformAction checks range again
            // next frame.
            if (dataProvider.moveAgent(action))
            {
                bIsMoving = false;
                // we are at the target location, we are done
                fsm.popState();
            }

		};
	}

	private void createPerformActionState() {

		performActionState = (fsm, gameObj) => {
			// perform the action

			if (!hasActionPlan()) {
				// no actions left, move to Plan state
                if (bDebugLogging)
				    Debug.Log("<color=red>Done actions</color>");
				fsm.popState ();
				fsm.pushState (idleState);
				dataProvider.actionsFinished ();
                return;
			}
			
			// get the action we are performing
			GoapAction action = currentActions.Peek();
            // A finished action is dequeued, and the next one is peeked in the same frame without
            // waiting a frame.
            if (action.isDone()) {
				// the action is done. Remove it so we can perform the next one
				currentActions.Dequeue();
            }

			if (hasActionPlan()) {
				action = currentActions.Peek ();
                // Actions that do not need range count as in range and run at once.
                bool inRange = action.requiresInRange() ? action.isInRange() : true;
                
                // We're in Range, Perform Action
                if (inRange) { 
					// perform the action
					bool success = action.perform (gameObj);
					if (!success) // action failed, we need to plan again
						cancelCurrentGoal();
                } else { // move Toward target
                    bIsMoving = true;
                    // MoveTo goes above PerformAction, which resumes once MoveTo pops.
                    fsm.pushState (moveToState);
				}

			} else {
				// no actions left, move to Plan state
				fsm.popState ();
				fsm.pushState (idleState);
				dataProvider.actionsFinished ();
			}

		};
	}

	private void findDataProvider() {
		// Uses the first component implementing IGoap. If there is none, dataProvider stays null.
		foreach ( Component comp in gameObject.GetComponents(typeof(Component)) ) {
			if ( typeof(IGoap).IsAssignableFrom(comp.GetType()) ) {
				dataProvider = (IGoap)comp;
				return;
			}
		}
	}

	private void loadActions() {
		GoapAction[] actions = gameObject.GetComponents<GoapAction>();
        // Child objects are searched only when the agent object itself has no actions.
        if (actions == null || actions.Length == 0)
            actions = gameObject.GetComponentsInChildren<GoapAction>();

        foreach ( GoapAction a in actions ) {
			availableActions.Add (a);
		}
        if (bDebugLogging)
		    Debug.Log ("Found actions: " + prettyPrint(actions));
	}

	/// <summary>
	/// Produces text such as "hungry:True, scared:False, " with a trailing separator.
	/// </summary>
	public static string prettyPrint(HashSet<KeyValuePair<String,object>> state) {
		String s = string.Empty;
		foreach (KeyValuePair<String, object> kvp in state) {
			s = s + kvp.Key + ":" + kvp.Value.ToString();
			s += ", ";
		}
		return s;
	}

	public static string prettyPrint(Queue<GoapAction> actions) {
		String s = string.Empty;
		foreach (GoapAction a in actions) {
			s += a.GetType().Name;
			s += "-> ";
		}
		s += "GOAL";
		return s;
	}

	public static string prettyPrint(GoapAction[] actions) {
		String s = string.Empty;
		foreach (GoapAction a in actions) {
			s += a.GetType().Name;
			s += ", ";
		}
		return s;
	}

	public static string prettyPrint(GoapAction action) {
		return action.GetType().Name;
	}

	// Hard cancel, no checks
	internal void Abort()
	{
		// Only empties the queue. The next PerformAction or MoveTo tick then sees no plan and goes
		// back to idle.
		currentActions.Clear();
	}
}
