using UnityEngine;

/// <summary>
/// ported to FSM the NormalAttack, to->Charging<><>, to there we should be safe for now
/// </summary>
public class NormalAttack : State<Combat>
{
    private static readonly NormalAttack instance = new NormalAttack();

    static NormalAttack()
    {
    }

    private NormalAttack()
    {
    }

    public static NormalAttack Instance { get { return instance; } }

    /// <summary>
    /// Returning false refuses the change, and the machine then re-enters the current state.
    /// </summary>
    public override bool Enter(Combat c)
    {
        // this will call PerformAction, from ActionBasedComponent
        if (!c.CanAttack())
        {
            return false;
        }

        // play the current animation
        c.SetAnimationVariable("AttackType", (int)AttackTypes.NormalAttack);
        // call the attack, CallingAttack() overwrites PerformAction, animation events in the animators will handle the timeline
        c.CallingAttack();

        return true;
    }
    
    public override bool Execute(Combat c)
    {
        // if nothing plays within the state (Charging) , move to next state by default
        if (!c.IsPlayingAnimation())
        {
            c.ChangeCombat(CoolDown.Instance);
        }
        return true;

    
    }

    public override bool Exit(Combat c)
    {
        return true;
    }

}
