/*
 * Trigger box for environmental damage. When a HitBox with a Combat enters, it applies its attack
 * through ApplyEnvironmentDamage and records the victim. It then schedules ClearHits after
 * resetTime, so the victim can be damaged again, and disables this component. Its own hitRegistry
 * field hides the one in BoxBase, so the base's AddHitObj and clear-on-disable never touch it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageBox : BoxBase 
{
    public AttackBaseConfig attack;
    /// <summary>
    /// Static, so a single handler set is shared by every DamageBox.
    /// </summary>
    public static System.Action<Combat, Combat> OnAttackLanded;
    public System.Action OnHitDetected;

    public Combat myCombat;
    public CharacterStats stats;
    public List<GameObject> hitRegistry = new List<GameObject>();
    public float resetTime = 1;
    
	// Use this for initialization
    public DamageBox()
    {

    }
    void ClearHits()
    {
        // Each Invoke frees the oldest hit: with one resetTime they fire in the order of the hits.
        if (hitRegistry.Count > 0)
        {
            hitRegistry.RemoveAt(0);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        ProcessAction(other.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        ProcessAction(other.gameObject);
    }
    bool CheckForNoAttack()
    {        
        if (attack == null) {
            Debug.LogWarning("No attack on attack box, disabling");
            gameObject.SetActive(false);
            return false;
        }
        return true;
    }    
    void ProcessAction(GameObject other)
    {
        HitBox hitBox = other.GetComponent<HitBox>();
        if (hitBox == null)
        {
            hitBox = other.GetComponentInChildren<HitBox>();
        }
        if (hitBox != null)
        {
            if (!CheckForNoAttack()) return;
            Combat enemy = hitBox.myCombat;
            // Excludes only a HitBox on this box's own object; unlike AttackBox, it does not
            // compare against myCombat.
            if (enemy != null && other != gameObject)
            {
                PerformAction(enemy);
                //attack has landed
                if (OnHitDetected != null)
                    OnHitDetected();
            }
        }
    }
    void PerformAction (Combat opponent)
    {
        if (hitRegistry.Contains (opponent.gameObject))
        {
            return;
        }
        opponent.ApplyEnvironmentDamage (gameObject, attack);
        hitRegistry.Add (opponent.gameObject);
        // For example, with resetTime 1, a victim hit at 3 s drops out of the registry at 4 s.
        Invoke ("ClearHits", resetTime);
        enabled = false;
    }
    public void ResetForNextFrameAttack ()
    {
        hitRegistry.Clear();
    }
}
