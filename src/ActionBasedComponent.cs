/*
 * Finds the ActionConfig<T> components among its children in Awake, selects the one to perform by
 * actionId, and wraps a StateMachine<T> whose state accessors and ChangeState pass straight
 * through. UpdateFSM advances the machine and copies its current state's text into
 * CurrentFSMState. IsPlayingAnimation asks the animator that BaseComponent.Start sets up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActionBasedComponent<T> : BaseComponent  
{ 
     [SerializeField]
     List<ActionConfig<T>> listOfActions;
     public ActionConfig<T> performingAction;

        /// <summary>
        /// Keeps the last state's text when the machine has no current state.
        /// </summary>
        public string CurrentFSMState = string.Empty;
        public StateMachine<T> FSM = new StateMachine<T>();

    
    public void Awake()
    {
        LoadActions();
    }

    public void UpdateFSM()
    {
        
        FSM.Update();

        if (FSM.CurrentState != null)
        {
            CurrentFSMState = FSM.CurrentState.ToString();
        }
    }

    public void LoadActions()
    {
        listOfActions = GetComponentsInChildren<ActionConfig<T>>().ToList();
    }

    protected bool SelectAction(int actionId)
    {
       
        // A matching id keeps the current action without a search. A different id clears it first,
        // so FindAction runs with nothing selected.
        if (performingAction != null)
        {
            if (performingAction.actionId == actionId)
            {
                return true;
            }
            else
            {
                performingAction = null;
            }
        }

        if (performingAction == null)
        {
            FindAction(actionId);
        }

        return performingAction != null;
    }

    void FindAction(int actionId)
    {
        // The first child with the id wins, in GetComponentsInChildren order; no match leaves
        // performingAction null.
        foreach(ActionConfig<T> action in listOfActions)
        {
            if(actionId == action.actionId)
            {
                if (performingAction != null)
                {
                    if (performingAction == action || performingAction.actionId == actionId) 
                    {                        
                        continue;
                    }
                }
                    
                performingAction = action;
                return;               
            }
        }

        performingAction = null;
    }

    public State<T> GetCurrentState()
    {
        return FSM.CurrentState;
    }

    public State<T> GetPreviousState()
    {
        return FSM.PreviousState;
    }

    public State<T> GetNextState()
    {
        return FSM.NextState;
    }

    public void ChangeState(State<T> state)
    {
        FSM.ChangeState(state);
    }

    public bool IsPlayingAnimation()
    {
        if(performingAction.animClip != null)
        {
            return anim.IsPlayingAnim(performingAction.animClip.name);
        }

        return false;
    }
}
