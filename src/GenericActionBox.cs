/*
 * Trigger box that acts on an entering object whose tag matches hitTag, or any object when hitTag
 * is empty. It fires OnSuccess and sends methodName to that object via SendMessage, once per
 * object until the registry clears. With bDisableOnHit set, it deactivates after the first hit.
 * Without a methodName it does nothing.
 */
using UnityEngine;

public class GenericActionBox : BoxBase 
{
    [Header("Method called via SendMessage")]
    public string methodName;
    public string hitTag;
    [Header("This needs to be replaced with efx layer")]
    public bool bDisableOnHit;
    // Use this for initialization
    public GenericActionBox()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (!string.IsNullOrEmpty(methodName))
        {
            if (string.IsNullOrEmpty(hitTag) || other.tag.Equals(hitTag))
            {
                if (!hitRegistry.Contains(other.gameObject))
                {
                    //attack has landed
                    if (OnSuccess != null)
                        OnSuccess();
                    other.SendMessage(methodName);
                    AddHitObj (other.gameObject);
                    if (bDisableOnHit)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
