/*
 * An attack that fires pooled ammo. Awake preloads 25 copies. SpawnAmmo takes one, adds any
 * missing AttackBox, Projectile and RigidBodyEx, links it to this attack and the owning Combat,
 * and launches it along this transform's forward at speed.
 */
using UnityEngine;

public class ProjectileConfig : AttackBaseConfig 
{
    public GameObject ammo;
    public Vector3 additionalDirection;
    public float speed;

    public SpawnBox box;
    public GameObject explosionPrefab;

    void Awake()
    {
        SimplePool.Preload(ammo, 25);
    }

    void Start()
    {
        overrideAnim = "Normal";
        // The spawn box gets a link back to this config and stays hidden until EnableActionBox
        // shows it.
        box.projectile = this;
        box.gameObject.SetActive(false);
    }

    public void SpawnAmmo(Vector3 pos, Quaternion rot)
    {
        GameObject go = SimplePool.Spawn(ammo, pos, rot);
        RigidBodyEx rb = go.GetComponent<RigidBodyEx>();

        AttackBox attackBox = go.GetComponent<AttackBox>();
        if (attackBox == null)
        {
            attackBox = go.AddComponent<AttackBox>();
        }

        attackBox.explosionPrefab = explosionPrefab;
        attackBox.myCombat = GetComponentInParent<Combat>();
        attackBox.attack = this;

        if(!go.GetComponent<Projectile>())
        {
            go.AddComponent<Projectile>();
        }  
      
        if(rb == null)
        {
            rb = go.AddComponent<RigidBodyEx>();
        }

        rb.velocity = (transform.forward * speed);
    }

    /// <summary>
    /// Null means no combo, so Combat.SelectAction searches its list for the requested id.
    /// </summary>
    public override AttackBaseConfig PreProcessing(int _actionId)
    {
        return null;
    }

    public override void PostProcessing(AttackBaseConfig receivingAction) { }

    public override State<Combat> GetActionType()
    {
        return NormalAttack.Instance;
    }

    public override void EnableActionBox(bool value)
    {
       box.gameObject.SetActive(value);
    }

    
    public override void ResetActionBox()
    {
      
    }

    void OnDrawGizmosSelected()
    {
        // additionalDirection is used only in this gizmo ray, not by SpawnAmmo.
        Gizmos.DrawRay(transform.position, (transform.right + additionalDirection));
    }
}
