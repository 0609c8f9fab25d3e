/*
 * Each time the object is enabled, it spawns the projectile's ammo at its position and rotation.
 * When the projectile has no clip, it deactivates itself at once, ready for the next enable.
 */
using UnityEngine;

public class SpawnBox : BoxBase 
{
    public ProjectileConfig projectile;
    // Use this for initialization
    public SpawnBox()
    {

    }
    void OnEnable ()
    {
        if (projectile != null)
        {
            projectile.SpawnAmmo(transform.position, transform.rotation);
            if (projectile.animClip == null)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
