/*
 * Acts like Shocked but removes itself when the character is hit. Destroying the component runs
 * OnDisable, which unsubscribes and restores the flags.
 */
using UnityEngine;

public class Frozen : Shocked
{
    protected override void Start () 
    {
       base.Start();
       combat.OnAttacked += Attacked;
	}
	
	void Attacked(AttackBaseConfig config, GameObject go)
    {
        Destroy(this);
    }

    protected override void OnDisable()
    {
        combat.OnAttacked -= Attacked;
        base.OnDisable();
    }
}
