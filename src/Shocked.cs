/*
 * Turns off combat and movement in Start and sets both flags back to false in OnDisable.
 */
using UnityEngine;

public class Shocked : BaseStatusEffect 
{
	// Use this for initialization
	protected virtual void Start() 
    {
        stats.bDisableCombat = true;
        stats.bDisableMovement = true;
	}

    protected override void OnDisable()
    {
        stats.bDisableCombat = false;
        stats.bDisableMovement = false;
        base.OnDisable();
    }
}
