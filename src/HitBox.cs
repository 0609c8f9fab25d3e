/*
 * Marks a damageable area and, in Awake, links it to the Combat found on itself or its parents.
 */
using UnityEngine;

public class HitBox : BoxBase 
{
    public int damageMultiplier;
    public Combat myCombat;
    public bool invincible = false;
	// Use this for initialization
    public HitBox()
    {

    }
    void Awake ()
    {
        myCombat = GetComponentInParent<Combat>();
    }
}
