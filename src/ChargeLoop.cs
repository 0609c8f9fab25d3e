using UnityEngine;

/// <summary>
/// Use the FSM for achieving multiple attacking combos, to sense other attacking states. 
/// Important, we want smooth transitions between states and it sort of does that(needs radicle improvements),
/// but  what really interesting is that you can also plug and play any Attack type. You we don't use the animator to decide the order of attack
/// rather we can define them anywhere, consists of a list of next move actions. This way the hardcoded attack actions can be extended with any possible combination
/// all they need to achieve this is to call PerformAction, followed by any the four PerformState() methods.
/// 
/// The ChargeLoop, ChargeUp is actually a demonstration of one possible Continous charged attack, ideally we want more states defined to reach capturing multiple logic
/// one idea is to use a scriptable object that will actually house all the data for our attack from animations SFX. 
/// </summary>
public class ChargeLoop : State<Combat>
{
    /// <summary>
    /// Every state is a stateless singleton shared by all owners; data per character lives on the
    /// owner.
    /// </summary>
    private static readonly ChargeLoop instance = new ChargeLoop();

    static ChargeLoop()
    {
    }

    private ChargeLoop()
    {
    }

    public static ChargeLoop Instance { get { return instance; } }

    /// <summary>
    /// Marks the time so later states can measure charge length from the loop start.
    /// </summary>
    public override bool Enter(Combat bc)
    {
        bc.SetAnimationVariable("AttackType", (int)AttackTypes.ChargingLoop);
        bc.timeSinceLastAttack = Time.realtimeSinceStartup;
        Debug.Log("ENTER - CHARGELOOP");
        return true;
    }
    /// <summary>
    /// Never leaves by itself; another caller must change state to end the charge.
    /// </summary>
    public override bool Execute(Combat bc)
    {
        return true;
    }


    public override bool Exit(Combat e)
    {
        return true;
    }
}
