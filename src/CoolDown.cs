using UnityEngine;

/// <summary>
/// Apply to other types as well, by minor changing to cool down check , which is targeted to the NormalAttack state
/// This means, it can reach this state through any means, but of course, what is important is that we separate the base logic most into   
/// editing the durations
/// </summary>
public class CoolDown : State<Combat>
{
    private static readonly CoolDown instance = new CoolDown();

    static CoolDown()
    {
    }

    private CoolDown()
    {
    }

    public static CoolDown Instance { get { return instance; } }

    /// <summary>
    /// The cooldown is timed from entering this state, not from the attack start.
    /// </summary>
    public override bool Enter(Combat bc)
    {
        bc.timeSinceLastAttack = Time.realtimeSinceStartup;
        return true;
    }
    public override bool Execute(Combat bc)
    {
        // The animator goes back to idle once the clip ends, while the state waits for the longer
        // cooldown.
        if (Time.realtimeSinceStartup - bc.timeSinceLastAttack > bc.performingAction.GetClipLength())
        {
            bc.SetAnimationVariable("AttackType", (int)AttackTypes.Idle);
        }
        if (Time.realtimeSinceStartup - bc.timeSinceLastAttack > GetCoolDown(bc))
        {
            // Make attackpoint inactive!
            bc.ResetActionBox();
            bc.ChangeCombat(CombatIdle.Instance);
        }
        return true;
    }

    public float GetCoolDown(Combat bc)
    {
        if (bc.performingAction != null)
        {
            return bc.performingAction.GetCoolDown();
        }
        // Without an action there is nothing to cool down.
        return 0;
    }
    

    public override bool Exit(Combat bc)
    {
        bc.SetAnimationVariable("AttackType", (int)AttackTypes.Idle);

        return true;
    }
}
