using UnityEngine;

/// <summary>
/// Shield attack that absorbs incoming damage, either until its health runs out or until its
/// duration passes.
/// </summary>
public class ShieldConfig : AttackBaseConfig 
{
    public GameObject shield;
    public AttackBaseConfig counter;
    public float health;
    public float maxHealth;
    public float duration;
  

    private bool hpShield;
    private bool timeShield;
    private float timestampRecovery; 
    private float timestampDuration;
    public float recoveryTimeFromBrokenShield = 1;
	// Use this for initialization
	public override void Initialize()
	{
		
	}

	void Start () 
    {
		// A shield with maxHealth 0 has no health pool and blocks all damage; duration 0 means it
		// never times out.
		hpShield = maxHealth > 0;
        timeShield = duration > 0;

        ResetShield();

        shield.SetActive(false);

        overrideAnim = "Shield";
	}

    public override AttackBaseConfig PreProcessing(int _actionId)
    {
       return null;
    }

    public override void PostProcessing(AttackBaseConfig receivingAction)
    {
       // The shield stays the selected action after it is lowered; only a raised shield acts.
       if (!IsShieldActive()) return;

       if(hpShield)
       {
           // An intact shield absorbs the hit, and the hit that breaks it lets only the remainder
           // through. For example, 5 shield health against 8 damage lets 3 through.
           if(health > 0)
           {
               health -= receivingAction.actualDamage;
               receivingAction.actualDamage = health < 0 ? -health : 0;
           }
       }
       else
       {
           receivingAction.actualDamage = 0;
       }

       // When a counter is set, the incoming attack is sent back to the combat component that owns
       // it.
       if (counter != null)
       {
           Combat opponent = receivingAction.GetComponentInParent<Combat>();
           opponent.ReceivingAttack(opponent.gameObject, receivingAction);
       }
    }

    public override State<Combat> GetActionType()
    {
       return Shield.Instance;
    }

    public bool IsShieldActive()
    {
      
        return shield.activeSelf;
    }

    public void SetShieldActive(bool value)
    {
        shield.SetActive(value);
        if(value)
        {
            if(timeShield) timestampDuration = Time.realtimeSinceStartup;
        }
        
    }

    public bool ShieldExpired()
    {
        // A zero timestamp means the shield has not been raised since its last reset, so it cannot
        // expire yet.
        if (timeShield && Time.realtimeSinceStartup - timestampDuration > duration && timestampDuration != 0)
        {
            SetRecoveryTimeStamp();
            return true;
        }

        return false;
    }

    public bool IsShieldBroken()
    {
        if (hpShield)
        {
            // Stamps recovery from the break; SetRecoveryTimeStamp keeps only the first stamp until
            // the next reset.
            if (health <= 0) SetRecoveryTimeStamp();
            return health <= 0;
        }
            
        else
            return false;
        
    }

    public void CheckRecoveryTime()
    {
        print("Recovering: " + (Time.realtimeSinceStartup - timestampRecovery));
        // The shield refills to maxHealth only after recoveryTimeFromBrokenShield seconds have
        // passed since the first recovery stamp.
        if (Time.realtimeSinceStartup - timestampRecovery > recoveryTimeFromBrokenShield)
        {
            ResetShield();
        }
    }

    private void ResetShield()
    {
        health = maxHealth;
        // Zero stamps mean "not running" to ShieldExpired and SetRecoveryTimeStamp.
        timestampRecovery = 0f;
        timestampDuration = 0f;
    }

    private void SetRecoveryTimeStamp()
    {
        if(timestampRecovery == 0)
        timestampRecovery = Time.realtimeSinceStartup;
    }
}
