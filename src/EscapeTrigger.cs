/*
 * On a collision with an object tagged enemyTag, turns off that object's gravity and every
 * collider on it and its children, so it stops interacting physically. The enemy is expected to
 * carry both a Rigidbody and a Collider.
 */
using UnityEngine;

public class EscapeTrigger : MonoBehaviour
{
    public string enemyTag = "Enemy";
	// Use this for initialization
    public EscapeTrigger()
    {

    }	

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(enemyTag))
        {
            collision.gameObject.GetComponent<Rigidbody>().useGravity = false;
            collision.gameObject.GetComponent<Collider>().enabled = false;
            Collider[] cols = collision.gameObject.GetComponentsInChildren<Collider>();
            foreach (Collider c in cols)
            {
                c.enabled = false;
            }
        }
    }
}
