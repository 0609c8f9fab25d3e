/*
 * Trigger volume that delivers its assigned attack to the Combat behind a touched HitBox. It skips
 * its own owner and any opponent already in the hit registry. In 3D, touching anything but its
 * owner also deactivates the box, and an object tagged Level or Enemy additionally spawns the
 * pooled explosion at the box. ResetForNextFrameAttack empties the registry so the same swing can
 * hit again.
 */
using UnityEngine;

public class AttackBox : BoxBase 
{
    public AttackBaseConfig attack;
    public Combat myCombat;
    public CharacterStats stats;

    public GameObject explosionPrefab;
    
	// Use this for initialization
    public AttackBox()
    {

    }
    void OnEnable ()
    {
        // Resolved from the parents on every enable. It stays null when no Combat is above the
        // box, and the box then counts as ownerless.
        myCombat = GetComponentInParent<Combat>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        ProcessAction(other.gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        ProcessAction(other.gameObject);
        // ProcessAction has already run at this point, so the hit lands before the box switches
        // off.
        if (myCombat == null || other.gameObject != myCombat.gameObject)
        {
            gameObject.SetActive(false);
            if (other.tag == "Level" || other.tag == "Enemy")
            {
                SimplePool.Spawn (explosionPrefab, transform.position, Quaternion.identity);
            }
        }          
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
            if (enemy != null && enemy != myCombat)
            {
                PerformAction(enemy);
                //attack has landed
                if (OnSuccess != null)
                    OnSuccess();
            }
        }
    }
    void PerformAction (Combat opponent)
    {
        if (hitRegistry.Contains (opponent.gameObject))
        {
            return;
        }
        // An ownerless box reports itself as the source of the attack.
        GameObject source = myCombat != null? myCombat.gameObject : gameObject;
        opponent.ReceivingAttack(source, attack);
        AddHitObj (opponent.gameObject);
    }
    public void ResetForNextFrameAttack ()
    {
        hitRegistry.Clear();
    }
}
