/*
 * Singleton combat state for parrying: entering stamps knockBackTimeStamp, sets the hit animator
 * bool and calls ResetForces, and exiting clears the bool; nothing here leaves the state on its
 * own.
 */
using UnityEngine;

public class Parry : State<Combat>
{
    private static readonly Parry instance = new Parry();

    static Parry() { }
    private Parry() { }

    public static Parry Instance { get { return instance; } }

    public override bool Enter(Combat a)
    {
        a.knockBackTimeStamp = Time.realtimeSinceStartup;
        a.SetAnimationVariable("hit", true);
        a.ResetForces();
        return true;
    }
    public override bool Execute(Combat a)
    {
        return true;
    }

    public override bool Exit(Combat a)
    {
        a.SetAnimationVariable("hit", false);
        return true;
    }
}
