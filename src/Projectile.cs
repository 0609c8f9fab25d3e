/*
 * Deactivates its GameObject, rather than destroying it, when its AttackBox reports a successful
 * hit.
 */
using UnityEngine;

public class Projectile : MonoBehaviour 
{
	// Use this for initialization
    AttackBox attackBox;
	void Start () 
    {
        attackBox = GetComponent<AttackBox>();

        if(attackBox != null) attackBox.OnSuccess += Hit;
	}
	
	void Hit()
    {
        gameObject.SetActive(false);
    }
}
