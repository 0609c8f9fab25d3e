/*
 * Singleton movement state for continuous movement: entering sets the animator's MoveType, and
 * each update sends the owner back to Idle once horizontal input is zero.
 */
using UnityEngine;

public class Continuous : State<Movement>
{
    static readonly Continuous instance = new Continuous();

    static Continuous() { }
    private Continuous() { }

    public static Continuous Instance { get { return instance; } }

    public override bool Enter(Movement m)
    {
        m.SetAnimationVariable("MoveType", (int)MovementTypes.Continuous);
        return true;
    }
    public override bool Execute(Movement m)
    {
        // GetInput(false) drops y, so jump or fall speed alone does not keep this state active.
        if(m.GetInput(false).magnitude == 0)
        {
            m.ChangeState(Idle.Instance);
        }
        return true;
    }

    public override bool Exit(Movement m)
    {
        return true;
    }

}
