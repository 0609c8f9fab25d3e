/*
 * Holds additive bonuses for each stat, editable in the inspector, and adds one to the base value
 * that CharacterStats passes in. The defaults already change every stat: a fresh override raises
 * max health from 100 to 110 and movement speed from 15 to 20.
 */
using UnityEngine;

[System.Serializable]
public class CharacterStatsOverride
{
    /// <summary>
    /// The same header is repeated on every field, so the inspector shows it above each one.
    /// </summary>
    [Header("Override Values. These add directly to the base")]
    public float maxHealth = 10.0f;
    [Header("Override Values. These add directly to the base")]
    public float maxStamina = 10.0f;
    [Header("Override Values. These add directly to the base")]
    public float jumpHeight = 5.0f;
    [Header("Override Values. These add directly to the base")]
    public float baseAttack = 1.0f;
    [Header("Override Values. These add directly to the base")]
    public float baseDefense = 1.0f;
    [Header("Override Values. These add directly to the base")]
    public float weight = 1.0f;
    [Header("Override Values. These add directly to the base")]
    public float movementSpeed = 5.0f;
    [Header("Override Values. These add directly to the base")]
    public float staminaRestorationRate = 5.0f;
    [Header("Override Values. These add directly to the base")]
    public float formEndurance = 1.0f;

    /// <summary>
    /// A negative field lowers the stat; nothing here clamps the sum.
    /// </summary>
    public float GetMaxHealth(float baseValue)
    {
        return baseValue + maxHealth;
    }

    public float GetMaxStamina(float baseValue)
    {
        return baseValue + maxStamina;
    }

    public float GetJumpHeight(float baseValue)
    {
        return baseValue + jumpHeight;
    }

    public float GetBaseAttack(float baseValue)
    {
        return baseValue + baseAttack;
    }

    public float GetBaseDefense(float baseValue)
    {
        return baseValue + baseDefense;
    }

    public float GetWeight(float baseValue)
    {
        return baseValue + weight;
    }

    public float GetMovementSpeed(float baseValue)
    {
        return baseValue + movementSpeed;
    }

    public float GetStaminaRestorationRate(float baseValue)
    {
        return baseValue + staminaRestorationRate;
    }

    public float GetFormEndurance(float baseValue)
    {
        return baseValue + formEndurance;
    }
}
