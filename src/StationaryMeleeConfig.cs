/*
 * A melee attack that hits through a DamageBox on itself or a child and deals its flat damage
 * value. PreProcessing decides whether a repeated request continues the combo into NextAction.
 * SetOverride and SetCurrentAttack repoint the box at this attack, because CopyAction can make
 * several configs share one box.
 */
using UnityEngine;

[System.Serializable]
public class StationaryMeleeConfig : AttackBaseConfig
{
    public int priority;
    public float chargeUpTime;
    public float thresholdToContinueTime;
    public float stunTime;
    public DamageBox box;
    public AudioClip swing;
    public AudioClip hitLand;
    public bool damagePerSecond;
    bool bResetAttack;
	// Use this for initialization
	void Start () 
    {
        overrideAnim = "Normal";
        
        box = GetComponent<DamageBox>();
        if(!box)
        {
             box = GetComponentInChildren<DamageBox>();
        }

        box.attack = this;

        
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
        // A request for id 0 is refused.
        if(_actionId == 0)
        {
            Debug.LogError("Y U PASS IN A 0 ACTION ID ლ(ಠ_ಠლ)");
            return null;
        }

        // The combo continues only when NextAction exists, matches the requested id and the combo
        // has not expired. Otherwise the null return sends Combat.SelectAction to search by id.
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
       
    public override void EnableActionBox(bool value)
    {
        box.gameObject.SetActive(value);
    }

    public override void ResetActionBox()
    {
       box.ResetForNextFrameAttack();
    }

    /// <summary>
    /// Copies from this config into the given one, including the box reference.
    /// </summary>
    public void CopyAction(StationaryMeleeConfig copy)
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

    public void SetCurrentAttack(AnimatorEx animator)
    {
        animator.OverrideAnim(overrideAnim, animClip);
        if (box != null)
        {
            box.attack = this;
        }
    }

    public float GetChargeUp()
    {
        // Zero means the charge-up lasts the whole animation clip.
        if(chargeUpTime == 0)
        {
            return animClip.length;
        }
        return chargeUpTime;
    }

   public override  void PostProcessing(AttackBaseConfig receivingAction)
    {
       
    }

   public override void CalculateDamage(Combat opponent, CharacterStats stats)
   {
       // Ignores the opponent and stats, so damage passes through unchanged.
       actualDamage = damage;
   }
}
