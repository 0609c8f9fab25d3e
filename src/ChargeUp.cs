/*
 * Singleton combat state for charging up: entering sets the animator's AttackType to ChargingUp
 * and stamps real time into timeSinceLastAttack, and exiting resets that stamp to zero.
 */
using UnityEngine;

/// <summary>
/// Follow the ChargeLoop concept
/// </summary>
public class ChargeUp : State<Combat>
{
    private static readonly ChargeUp instance = new ChargeUp();

    static ChargeUp() { }

    private ChargeUp() { }

    public static ChargeUp Instance { get { return instance; } }

    public override bool Enter(Combat e)
    {
        e.SetAnimationVariable("AttackType", (int)AttackTypes.ChargingUp);
        e.timeSinceLastAttack = Time.realtimeSinceStartup;
        return true;
    }

    public override bool Execute(Combat bc)
    {
        return true;
    }


    public override bool Exit(Combat e)
    {
        e.timeSinceLastAttack = 0;
        return true;
    }

}
