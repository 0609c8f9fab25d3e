using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

/// <summary>
/// Character combat driver: picks actions, runs the combat state machine and applies hits and
/// knockback forces.
/// </summary>
[RequireComponent(typeof(CharacterStats))]
public class Combat : BaseComponent
{
    public string AttackState = string.Empty;

     public float timeFrameForReceivingAttacks = .1f;
    public List<Collider2D> attackAreas;
  
    public Action<AttackBaseConfig, GameObject> OnAttacked;
    public Action<AttackBaseConfig> OnCalledAction;
    public Action<AttackBaseConfig> OnPreCallAction;

    public float defaultStunTime = .5f;
    public float timeSinceLastAttack;

    [SerializeField]
    List<AttackBaseConfig> listOfActions;
    public AttackBaseConfig performingAction;
    public AttackBaseConfig receivingAction;
    public Transform characterRoot;
    public CharacterStats stats;

    public float knockBackTimeStamp;

    public bool bPreventAttack;

    Vector3 currentForce;

    CharacterController controller;
    GravityController gravity;

    public GameObject HitParticle;


    public StateMachine<Combat> CFSM = new StateMachine<Combat>();
    
   
	public override void Start () 
    {
        base.Start();
         // An action list assigned in the inspector or through SetAttacks is kept; only an empty
         // list is filled from the children.
         if (listOfActions == null || listOfActions.Count == 0)
        {
                LoadAttacks(); 
        }
        
        controller = GetComponent<CharacterController>();
        stats = GetComponent<CharacterStats>();
        gravity = GetComponent<GravityController>();

        CFSM.Configure(this, CombatIdle.Instance);
	}

    public virtual void Update()
    {

        // While another component has taken over, the state machine and forces freeze.
        if (IsOverridden()) return;

        CFSM.Update();

        if (CFSM.CurrentState != null)
        {
            AttackState = CFSM.CurrentState.ToString();
        }
        
        if(gravity != null)
        {
            // Gravity replaces the vertical force every frame, so knockback only sets its starting
            // vertical speed, through ApplyForce.
            currentForce.y = gravity.CheckInput();
        }


        if (currentForce.magnitude != 0 && controller != null)
        {
            controller.Move(currentForce * Time.deltaTime);
        }

    }

    public bool CanAttack()
    {
        // The veto clears itself, so each veto blocks exactly one attempt and drops the selected
        // action, closing the box that its Initialize opened.
        if(bPreventAttack)
        {
            performingAction.ResetActionBox();
            performingAction = null;
            bPreventAttack = false;
            return false;
        }

        return true;
    }

    public void LoadAttacks()
    {
        listOfActions = GetComponentsInChildren<AttackBaseConfig>().ToList();
    }

    public bool SelectAction(int actionId)
    {

        //1. If we have a current action, perform the attack.
        //2. If the PreProcess returns as null, since it might be a combo
        //check the reference for the NextAction and see if its null or not
        //if NextAction was null, then the attack was a failure, 
        //consider this, we want to perform the action, so why is null bad?
        //because we wanted the first part and not the second
        //if performingAction is not null we performed a valid action 
        //but if its null and our first check returned null then we have nothing
        //to do with that so we need a new action
        //3. At worse case find a new action
        if (performingAction != null)
        {
            // Asks the current action for its combo follow-up. Null means there is no valid chain,
            // and a fresh search follows.
            performingAction = performingAction.PreProcessing(actionId);
        }

        if(performingAction == null)
        {
            FindAction(actionId);
        }

        return performingAction != null;
    }

    void FindAction(int actionId)
    {
        foreach(AttackBaseConfig action in listOfActions)
        {
            if(actionId == action.actionId)
            {
                if (performingAction != null)
                {
                    if (performingAction == action || performingAction.actionId == actionId)
                    {
                        continue;
                    }                
                }

                performingAction = action;                    
                return;               
            }
        }

        performingAction = null;
    }

    public void CallingAttack()
    {
        if (OnCalledAction != null)
        {
            OnCalledAction(performingAction);
        }
    }

    public void PreCallAction()
    {
        if(OnPreCallAction != null)
        {
            OnPreCallAction(performingAction);
        }
    }

    public void ReceivingAttack(GameObject source, AttackBaseConfig attack)
    {
        if (IsOverridden()) return;

        // The attacker's transform is used for the knockback direction. A source without Combat is
        // treated as the environment.
        Combat attacker = source.GetComponent<Combat>();
        if (attacker != null)
        {
            ApplyAttackLanded(attacker, attack);
        }
        else
        {
            ApplyEnvironmentDamage(source, attack);
        }
        
    }

    void ApplyAttackLanded(Combat attacker, AttackBaseConfig attack)
    {
        receivingAction = attack;

        // Damage must be calculated before PostProcessing so a shield can reduce actualDamage
        // before OnAttacked applies it.
        attack.CalculateDamage(attacker, stats);
        // ForceToApply is given in the attacker's local axes: z forward, y up, x right.
        attack.knockbackForce = (attacker.transform.forward * attack.ForceToApply.z) + (attacker.transform.up * attack.ForceToApply.y) + (attacker.transform.right * attack.ForceToApply.x);

        if(performingAction != null)
        {
            performingAction.PostProcessing(attack);
        }

        ApplyForce(attack.knockbackForce);

        if(OnAttacked != null)
        {
            OnAttacked(attack, this.gameObject);
        }

        // receivingAction is only set while this hit is being handled.
        receivingAction = null;
    }

    public void ApplyEnvironmentDamage(GameObject source, AttackBaseConfig attack)
    {
        receivingAction = attack;

        // Environment hits pass this character as the opponent, since there is no attacking
        // Combat.
        attack.CalculateDamage(this, stats);
        attack.knockbackForce = (source.transform.forward * attack.ForceToApply.z) + (source.transform.up * attack.ForceToApply.y) + (source.transform.right * attack.ForceToApply.x);

        if (performingAction != null)
        {
            performingAction.PostProcessing(attack);
        }

        ApplyForce(attack.knockbackForce);
        if (OnAttacked != null)
        {
            OnAttacked(attack, this.gameObject);
        }

        receivingAction = null;
    }

    public bool IsPlayingAnimation()
    {
        if (performingAction.animClip != null)
        {
            return anim.IsPlayingAnim(performingAction.animClip.name);
        }

        // Actions without a clip fall back to their own timing check.
        return performingAction.CheckEnableTime();       
    }

    public float GetKnockBackTime()
    {
        return defaultStunTime;
    }
    #region SETTERS


    public AttackBaseConfig GetCurrentAction()
    {
        // Only reports an action during attack or cooldown states.
        return CFSM.IsCurrentState(CoolDown.Instance) || CFSM.IsCurrentState(NormalAttack.Instance) ? performingAction : null;
    }

    public bool IsStunned()
    {
        return CFSM.IsCurrentState(Hit.Instance);
    }

    public void PerformAction(int actionId)
    {
        if (stats.bDisableCombat) return;

        // Actions only start from idle. Launch force and the stamina pre-check happen before the
        // state change.
        if (CFSM.IsCurrentState(CombatIdle.Instance) && SelectAction(actionId))
        {
            performingAction.Initialize();
            performingAction.SetOverride(anim);
            ApplyLaunch();
            PreCallAction();
            ChangeCombat(performingAction.GetActionType());
        }
    }

    public void CompleteAction()
    {
        // The finished action stays selected: SelectAction chains its NextAction from it, and a
        // state left for idle (Shield) still reads it in Exit.
        ResetForces();
    }

    public void ApplyForce(Vector3 force)
    {
        currentForce = force;
        if (gravity != null)
        {
            gravity.yVel = currentForce.y;
        }
    }

    public void ApplyLaunch()
    {
        Vector3 knockUp = (transform.forward * performingAction.launchForce.z) + (transform.right * performingAction.launchForce.x) + (transform.up * performingAction.launchForce.y);
        ApplyForce(knockUp);
    }

    public void ResetForces()
    {
        currentForce = Vector3.zero;
    }

    public void ChangeCombat(State<Combat> state)
    {
        CFSM.ChangeState(state);
    }

    public void SetAttacks(List<AttackBaseConfig> actions)
    {
        listOfActions = actions;
    }

    public void EnableActionBox()
    {
        performingAction.EnableActionBox(true);
    }

    public void DisableActionBox()
    {
        performingAction.EnableActionBox(false);
    }

    public void ResetActionBox()
    {
        performingAction.ResetActionBox();
    }
#endregion
}
