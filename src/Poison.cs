/*
 * Deals a set share of the character's health, spread evenly over the effect's duration.
 */
using UnityEngine;

public class Poison : BaseStatusEffect 
{
	// Use this for initialization
    [Range(0,100)]
    [Header("Percentage Value")]
    public int dps = 10;
    private float totalDamage;
    private float damageApplied;
	void Start () 
    {
        // The total is fixed from health at Start: dps 10 with 80 health gives 8, so a duration of
        // 4 deals 2 per second.
        totalDamage = (((float)dps/100) * stats.health);
	}
	
	void Update () 
    {
        float damage = totalDamage / duration * Time.deltaTime;
        stats.ApplyDamage(damage);        

        damageApplied += damage;
	}

    protected override void OnDisable()
    {
        if (durationPercentage >= 1)
        {
            stats.ApplyDamage(totalDamage - damageApplied);
        }
        base.OnDisable();
    }
}
