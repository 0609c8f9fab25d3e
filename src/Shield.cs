/*
 * Singleton combat state for holding a shield, with a ShieldConfig in performingAction. Entering
 * while already shielding turns the shield off and goes to CombatIdle; otherwise it starts the
 * attack, disables Movement and activates the shield. Each update drops to Hit when the shield
 * breaks or to CombatIdle when it expires. Exit refuses while the shield is still active, so the
 * shield must be deactivated before any change of state.
 */
using UnityEngine;

public class Shield : State<Combat>
{
    private static readonly Shield instance = new Shield();

    static Shield(){}

    private Shield(){}

    public static Shield Instance { get { return instance; } }

    public override bool Enter(Combat c)
    {
        if (!c.CanAttack()) {
            return false;
        }

        ShieldConfig shieldConfig = (ShieldConfig)c.performingAction;

        // A broken or expired shield refuses Enter, and StateMachine.ChangeState then re-enters
        // the current state.
        if (shieldConfig.IsShieldBroken() || shieldConfig.ShieldExpired())
        {
            // starte cooldown auf dem shield
            shieldConfig.CheckRecoveryTime();
            return false;
        }

        if (c.CFSM.CurrentState == Instance) { 
            shieldConfig.SetShieldActive(false);
            c.ChangeCombat(CombatIdle.Instance);
            return true;
        }

        c.SetAnimationVariable("AttackType", (int)AttackTypes.Shield);
        c.CallingAttack();

        c.GetComponent<Movement>().enabled = false;
        shieldConfig.SetShieldActive(true);
        return true;
    }
    public override bool Execute(Combat c)
    {
        ShieldConfig shieldConfig = (ShieldConfig)c.performingAction;
        if (shieldConfig.IsShieldBroken())
        {
            shieldConfig.SetShieldActive(false);
            c.ChangeCombat(Hit.Instance);
        }
        if (shieldConfig.ShieldExpired())
        {
            shieldConfig.SetShieldActive(false);
            c.ChangeCombat(CombatIdle.Instance);
        }

        return true;
    }

    public override bool Exit(Combat c)
    {
        ShieldConfig shieldConfig = (ShieldConfig)c.performingAction;

        if (shieldConfig.IsShieldActive())
        {
            return false;
        }

        // Movement is re-enabled only here, after the shield has been turned off.
        c.GetComponent<Movement>().enabled = true;
        return true;
    }
}
