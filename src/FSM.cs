using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stack of states; Update runs the state on top.
/// </summary>
public class FSM
{
    public delegate void FSMState(FSM fsm, GameObject gameObject);

    private Stack<FSMState> stateStack = new Stack<FSMState>();

    public void Update(GameObject gameObject)
    {
        if (stateStack.Count > 0)
        {
            stateStack.Peek()(this, gameObject);
        }
    }

    public void pushState(FSMState state)
    {
        stateStack.Push(state);
    }

    public void popState()
    {
        stateStack.Pop();
    }
}
