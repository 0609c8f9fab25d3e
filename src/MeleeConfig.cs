/*
 * Melee attack config bound to an AttackBox found on itself or a child. Start, SetOverride and
 * SetCurrentAttack each point the box back at this config, so hits carry the current attack's
 * data. PreProcessing decides whether a requested action id continues the combo into NextAction.
 * PostProcessing resolves a clash with an incoming melee attack by priority.
 */
using UnityEngine;

public class MeleeConfig : AttackBaseConfig 
{
    public int priority;
    public float chargeUpTime;
    public float thresholdToContinueTime;
    public float stunTime;

    public AttackBox box;
    public AudioClip swing;
    public AudioClip hitLand;
    public bool damagePerSecond;

    bool bResetAttack;
	// Use this for initialization
    public MeleeConfig()
    {

    }
    void Start () 
    {
        overrideAnim = "Normal";
        box = GetComponent<AttackBox>();
        if (!box)
        {
            box = GetComponentInChildren<AttackBox>();
        }
        box.attack = this;
        // A box with a Combat above it starts inactive, while an ownerless one stays active.
        if (box.myCombat != null)
        {
            box.gameObject.SetActive(false);
        }
    }
    public override void SetOverride(AnimatorEx animator)
    {        
        base.SetOverride(animator);
        if (box != null)
        {
            box.attack = this;
        }
    }
    public override AttackBaseConfig PreProcessing(int _actionId)
    {
        if (_actionId == 0)
        {
            Debug.LogError("Y U PASS IN A 0 ACTION ID ლ(ಠ_ಠლ)");
            return null;
        }
        // The combo continues only when NextAction exists, its id matches, no reset is pending and
        // the window is still open. For example, with NextAction id 2 inside the window, a request
        // for 2 returns NextAction and a request for 3 returns null.
        if (NextAction == null || NextAction.actionId != _actionId || bResetAttack || HasComboExpired())
        {
            bResetAttack = false;
            return null;
        }
        return NextAction;
    }
    public override State<Combat> GetActionType()
    {
        return NormalAttack.Instance;
    }
    public override void EnableActionBox (bool value)
    {
        box.gameObject.SetActive (value);
    }
    public override void ResetActionBox ()
    {
        // Clears hits so the swing can land again, and closes a clip-less box as the base does.
        box.ResetForNextFrameAttack();
        base.ResetActionBox();
    }    
    /// <summary>
    /// The copy shares this config's box, and coolDownTime comes through the base copy.
    /// </summary>
    public void CopyAction (MeleeConfig copy)
    {
        base.CopyAction(copy);
        copy.damage = damage;
        copy.knockbackForce = knockbackForce;
        copy.launchForce = launchForce;
        copy.priority = priority;
        copy.staminaCost = staminaCost;
        copy.chargeUpTime = chargeUpTime;
        copy.thresholdToContinueTime = thresholdToContinueTime;
        copy.box = box;
    }
    public void SetCurrentAttack (AnimatorEx animator)
    {
        animator.OverrideAnim(overrideAnim, animClip);
        if (box != null)
        {
            box.attack = this;
        }
    }
    /// <summary>
    /// A zero charge-up falls back to the clip length, which needs animClip to be assigned.
    /// </summary>
    public float GetChargeUp()
    {
        if (chargeUpTime == 0)
        {
            return animClip.length;
        }
        return chargeUpTime;
    }
    public override void PostProcessing(AttackBaseConfig receivingAction)
    {
        // Acts only while this box is active and the incoming attack is melee. Equal priority
        // (parry) or higher priority (counter) zeroes the incoming damage, and lower priority
        // leaves it unchanged. For example, 3 against 2 is a counter.
        if (!box.gameObject.activeInHierarchy || !(receivingAction is MeleeConfig)) 
            return;
        MeleeConfig receivingMelee = (MeleeConfig)receivingAction;
        if (priority == receivingMelee.priority)
        {
            print ("parry");
            receivingMelee.actualDamage = 0;
        }
        else if (priority > receivingMelee.priority)
        {
            print ("counter");
            receivingMelee.actualDamage = 0;
        }
        else 
        {
            print ("override");
        }
    }
}
