/*
 * Singleton movement state for timed impulses: entering marks the component overridden and sets
 * MoveType, each update drives input from the ImpulseConfig until its duration ends, and exiting
 * lifts the override, clears input and resets MoveType to Idle.
 */
using UnityEngine;

public class Impulse : State<Movement>
{
    static readonly Impulse instance = new Impulse();

    static Impulse() { }
    private Impulse() { }

    public static Impulse Instance { get { return instance; } }

    public override bool Enter(Movement m)
    {
        m.SetOverriding(true);
        m.SetAnimationVariable("MoveType", (int)MovementTypes.Impulse);
        
        return true;
    }
    public override bool Execute(Movement m)
    {
        // If the current move is not an ImpulseConfig, this state stays until other code changes
        // it.
        if (m.curMove is ImpulseConfig)
        {
            ImpulseConfig impulse = (ImpulseConfig)m.curMove;
            if (impulse.DurationExpired())
            {
                m.ChangeState(Idle.Instance);
            }
            else if(impulse.bAddForceForDuration)
            {
                // This replaces input instead of adding to it, so the impulse alone sets motion
                // while bAddForceForDuration holds.
                m.input = impulse.CalculateMovement();
            }
        }
        return true;
    }

    public override bool Exit(Movement m)
    {
        m.ClearOverride();
        m.ClearInput();
        m.SetAnimationVariable("MoveType", (int)MovementTypes.Idle);
        return true;
    }
}
