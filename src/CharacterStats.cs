/*
 * Holds a character's health, stamina, level and base stat values, and reports each stat through a
 * getter that adds CharacterStatsOverride bonuses when any are listed. Start connects to the
 * Combat on the same GameObject: stamina is checked before an attack, spent when the attack is
 * called, and damage is taken when one lands. It then fills health and stamina from the
 * override-aware maxima. Update refills stamina over time, and damage raises OnHealthUpdate and,
 * at zero or below, OnDeath.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class CharacterStats : MonoBehaviour 
{
    public bool bReverseMovement;
    public bool bDisableMovement;
    public bool bDisableCombat;

    //Level Info
    public int experience;
    public int level = 1;

    //Stats---------------------------------

    //RAW VALUES
    [SerializeField]
    private float _maxHealth = 100.0f;
    public float health;
    [SerializeField]
    private float _maxStamina = 100.0f;
    public float stamina;
    public int maxJumpCount = 2;
    [SerializeField]
    private float _jumpHeight = 15.0f;
    [SerializeField]
    private float _baseAttack = 0.0f;
    [SerializeField]
    private float _baseDefense = 0.1f;
    [SerializeField]
    private float _weight = 1.0f;
    [SerializeField]
    private float _movementSpeed = 15.0f;
    [SerializeField]
    private float _staminaRestorationRate = 5.0f;
    [SerializeField]
    private float _formEndurance = 1.0f;
    //END OF RAW VALUES
    public List<CharacterStatsOverride> overrides = new List<CharacterStatsOverride>();

    #region PUBLIC GETTERS
    public float maxHealth
    {
        get {
            // Each override's result overwrites the previous one, so base 100 with bonuses of 10
            // and then 20 gives 120, not 130. The getters below share this pattern.
            if(overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x => 
                {
                    tempValue = x.GetMaxHealth(_maxHealth);
                });

                return tempValue;
            }

            return _maxHealth;
        }
    }
    public float maxStamina
    {
        get {
                    if(overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x => 
                {
                    tempValue = x.GetMaxStamina(_maxStamina);
                });

                return tempValue;
            }

            return _maxStamina;
        }
    }
    public float jumpHeight
    {
        get { 
                    if(overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x => 
                {
                    tempValue = x.GetJumpHeight(_jumpHeight);
                });

                return tempValue;
            }

            return _jumpHeight;
        }
    }
    public float baseAttack
    {
        get { 
                    if(overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x => 
                {
                    tempValue = x.GetBaseAttack(_baseAttack);
                });

                return tempValue;
            }

            return _baseAttack;
        }
    }
    public float baseDefense
    {
        get { 
            if(overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x => 
                {
                    tempValue = x.GetBaseDefense(_baseDefense);
                });

                return tempValue;
            }

            return _baseDefense;
        }
    }
    public float weight
    {
        get { 
                    if(overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x => 
                {
                    tempValue = x.GetWeight(_weight);
                });

                return tempValue;
            }

            return _weight;
        }
    }
    public float movementSpeed
    {                                                      
        get     
        {
            // Disabled movement returns 0 before any override or reversal applies. Otherwise base
            // 15 with a 5 bonus gives 20, or -20 when bReverseMovement is set.
            if(bDisableMovement) return 0;

            float movement = _movementSpeed;
            if(overrides.Count > 0)
            {
                // As for the other stats, only the last override in the list counts.
                overrides.ForEach(x => 
                {
                    movement = x.GetMovementSpeed(_movementSpeed);
                });
            }

            return bReverseMovement ? (movement*-1) : movement;
        }
    }
    public float staminaRestorationRate
    {
        get 
        {
            if (overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x =>
                {
                    tempValue = x.GetStaminaRestorationRate(_staminaRestorationRate);
                });

                return tempValue;
            }

            return _staminaRestorationRate;
        }
    }
    public float formEndurance
    {
        get
        {
            if (overrides.Count > 0)
            {
                float tempValue = 0.0f;
                overrides.ForEach(x =>
                {
                    tempValue = x.GetFormEndurance(_formEndurance);
                });

                return tempValue;
            }

            return _formEndurance;
        }
    }
    #endregion 

    public Combat combat;

    public Action OnDeath;
    public Action <float, float> OnHealthUpdate;
    #region Experimental

    public void AddOverride(CharacterStatsOverride _override)
    {
        // Duplicates are allowed: adding the same instance twice keeps two entries.
        overrides.Add(_override);
    }

    public void RemoveOverride(CharacterStatsOverride _override)
    {
        // CharacterStatsOverride does not override equality, so this matches the same instance,
        // and Remove drops only its first entry.
        if (overrides.Contains(_override))
        {
            overrides.Remove(_override);
        }
    }
    #endregion

	// Use this for initialization
	void Start () 
    {
        // Combat is hooked up before ResetValues, which reads the maxima with whatever overrides
        // are already listed.
        SetCombat(GetComponent<Combat>());
        ResetValues();
	}

    public void SetCombat(Combat combat)
    {
        // Without a Combat, attacks cost no stamina and deal no damage through these handlers,
        // though ApplyDamage can still be called directly.
        if (combat == null) return;

        this.combat = combat;

        combat.OnAttacked += Attacked;
        combat.OnCalledAction += CalledAttack;
        combat.OnPreCallAction += PreCalledAttack;
    }


    void PreCalledAttack(AttackBaseConfig action)
    {
        // Only raises the veto; the cost is spent later in CalledAttack, and Combat's CanAttack
        // reads and clears the flag.
        if(stamina < action.staminaCost)
        {
            combat.bPreventAttack = true;
        }
    }

    void CalledAttack(AttackBaseConfig action)
    {
        // No lower bound here; Update later refills toward maxStamina.
        stamina -= action.staminaCost;
    }


    void Attacked(AttackBaseConfig attack, GameObject attackee)
    {
        ApplyDamage(attack.actualDamage);
        
    }

    public void ApplyDamage(float damage)
    {
        // Not clamped at zero. Negative damage raises health.
        health -= damage;

        // Listeners get the new health and the override-aware maximum. OnDeath then fires on every
        // damage call while health is at or below zero, not just the first.
        if(OnHealthUpdate != null)
        {
            OnHealthUpdate(health, maxHealth);
        }
        
        if(health <= 0)
        {
            if(OnDeath != null)
                OnDeath();
        }
        
            
    }

    public void RestoreHealth(float value)
    {
        // Only the upper end is clamped, to the current maxHealth including overrides.
        health += value;
        if(health > maxHealth)
        {
            health = maxHealth;
        }
    }

	void ResetValues()
    {
        

        // Starts full from the override-aware maxima, and listeners get their first health report
        // here.
        health = maxHealth;
        stamina = maxStamina;

        if (OnHealthUpdate != null)
        {
            OnHealthUpdate(health, maxHealth);
        }
    }
    // Update is called once per frame
	void Update () 
    {
        // The refill is rate times frame time: at rate 5 and 0.02 s per frame, that is 0.1 stamina
        // per frame until the maximum.
        if(stamina < maxStamina)
        {
            RestoreStamina(staminaRestorationRate*Time.deltaTime);
        }
	}

    public void RestoreStamina(float value)
    {
        stamina += value;

        if (stamina > maxStamina)
        {
            stamina = maxStamina;
        }
    }

    public  void AddExperience(int value)
    {
        experience += value;
        // Experience is cumulative and never reduced, and each call raises at most one level. At
        // level 1 the threshold is (1+1+3)*4 = 20, so 20 points is not enough and 21 reaches level
        // 2, whose threshold is (4+2+3)*4 = 36.
        if(experience > NextLevelExp())
        {
            level++;
        }
    }

    int NextLevelExp()
    {
        return  (level*level + level + 3)*4;
    }
}
