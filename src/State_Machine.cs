/*
 * Generic state machine whose states are objects with Enter, Execute and Exit hooks, all run
 * against one owner. Configure sets the owner and enters the first state, and each Update runs the
 * current state's Execute. ChangeState enters the new state before exiting the old one, and either
 * hook can veto the switch.
 */
using UnityEngine;
[System.Serializable]
public abstract class State<T>  
{
    public abstract bool Enter(T entity);
    public abstract bool Execute(T entity);
    public abstract bool Exit(T entity);
}

public class StateMachine<T> 
{
   private T Owner;

   public State<T> CurrentState;
   public State<T> PreviousState;
   public State<T> NextState;

   public void Awake()
   {
       CurrentState = null;
       PreviousState = null;
       NextState = null;
   }
	// Use this for initialization
   public void Configure (T owner, State<T> InitialState) 
    {
        Owner = owner;
        ChangeState(InitialState);
	}

    public void Update()
    {
        if (CurrentState == null) { return; }

        if(!CurrentState.Execute(Owner))
        {
        }
    }

    public bool IsCurrentState(State<T> aState)
    {
        return aState == CurrentState;
    }

    public void ChangeState(State<T> NewState)
    {
        // A null state is ignored and the current state stays.
        if (NewState == null) { return; }

        NextState = NewState;

        if(NextState.Enter(Owner))
        {
            if(CurrentState != null) {
                // If the old state refuses to exit, the new state has already run Enter but is
                // dropped, and the current state is kept.
                if (!CurrentState.Exit(Owner))
                {
                    // Exit failed, don't change!
                    NextState = null;
                    return;
                }
            }
            // PreviousState holds the state that was just left, which is null after the first
            // Configure.
            PreviousState = CurrentState;
            CurrentState = NextState;
        }
        else
        {
            // A refused Enter replays Enter on the current state, if one was set yet.
            if (CurrentState != null) {
                CurrentState.Enter(Owner);
            }
        }
        NextState = null;
	}
}
