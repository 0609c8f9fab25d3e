/*
 * Singleton resting movement state; all three hooks just return true, so entering and leaving it
 * always succeed and it adds no per-frame behaviour.
 */
using UnityEngine;


public class Idle : State<Movement>
{
    static readonly Idle instance = new Idle();

    static Idle(){}
    private Idle(){}

    public static Idle Instance { get { return instance; } }

    public override bool Enter(Movement m)
    {
        return true;
    }
    public override bool Execute(Movement m)
    {
        return true;
    }

    public override bool Exit(Movement m)
    {
        return true;
    }
}
