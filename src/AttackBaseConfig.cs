/*
 * Base for attack actions on a Combat owner, holding damage, cooldown, combo window and forces,
 * with two real-time timestamps. Initialize starts the combo window and fires OnSelected. For a
 * clip-less attack, Initialize also opens the action box itself. CheckEnableTime then reports when
 * enableLength has passed, and ResetActionBox closes the box. Subclasses decide in PreProcessing
 * whether a request chains into NextAction.
 */
using UnityEngine;

public abstract class AttackBaseConfig: ActionConfig<Combat>
{
    [Header ("Used when animation isn't available")]
    public float enableLength;
    protected float enabledTimeStamp;
    
    public AttackBaseConfig NextAction;
    public float coolDownTime;
    public float damage;
    public float actualDamage;

    public float comboExpireTime;
    float comboTimeStamp;
    [Header("Define the vector force to apply to foe")]
    public Vector3 ForceToApply;
    [HideInInspector]
    public Vector3 knockbackForce;

    [Header("Define the X & Y force to apply to self")]
    public Vector3 launchForce;
    public abstract AttackBaseConfig PreProcessing (int _actionId);
    public abstract void PostProcessing (AttackBaseConfig receivingAction);
    public virtual void Initialize ()
    {
        // A comboExpireTime of 0 means the combo never expires, so no timestamp is taken.
        if (comboExpireTime != 0)
        {
            print (name + " initialized combo timestamp");
            comboTimeStamp = Time.realtimeSinceStartup;
        }
        if (OnSelected != null)
        {
            OnSelected();
        }
        if (animClip == null)
        {
            EnableActionBox(true);
            enabledTimeStamp = Time.realtimeSinceStartup;
        }
    }
    public virtual void EnableActionBox (bool value)
    {
        
    }
    public virtual void ResetActionBox ()
    {
        if (animClip == null)
        {
            EnableActionBox(false);
            enabledTimeStamp = Time.realtimeSinceStartup;
        }
    }
    public void CopyAction (AttackBaseConfig copy)
    {
        base.CopyAction(copy);
        copy.coolDownTime = coolDownTime;
    }
    /// <summary>
    /// A zero cooldown falls back to the clip length. For example, coolDownTime 0 with a 0.8 s clip
    /// gives 0.8, and with no clip it gives 0.
    /// </summary>
    public float GetCoolDown ()
    {
        if (coolDownTime == 0)
        {
            return GetClipLength();
        }
        return coolDownTime;
    }
    /// <summary>
    /// For example, with comboExpireTime 1.5 and a window started at 10.0 s, this turns true once
    /// real time passes 11.5 s.
    /// </summary>
    public bool HasComboExpired ()
    {
        return comboExpireTime != 0 && Time.realtimeSinceStartup - comboTimeStamp > comboExpireTime;
    }

    public bool CheckEnableTime ()
    {
        return enableLength != 0 && Time.realtimeSinceStartup - enabledTimeStamp > enableLength;
    }
    /// <summary>
    /// In this base, actualDamage is simply set to damage and then reported through OnValue.
    /// </summary>
    public virtual void CalculateDamage(Combat opponent, CharacterStats stats)
    {
        CharacterStats opStats = opponent.GetComponent<CharacterStats>();
        actualDamage = damage;
        if (OnValue != null) OnValue (actualDamage);
    }
}
