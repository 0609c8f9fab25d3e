/*
 * Gives each component an AnimatorEx, adding one in Start when the GameObject lacks it, and lets
 * components on one GameObject override each other. The two static delegates are shared by every
 * BaseComponent. A component joins them in Start only when bSupportOverride is set, and each
 * listener ignores calls for other GameObjects.
 */
using UnityEngine;
using System;

public class BaseComponent : MonoBehaviour 
{
    
   protected AnimatorEx anim;

   static Action<GameObject> RequestOverride;
   static Action<GameObject> ClearOverrideRequest;

   public bool bSupportOverride;
   protected bool isOverriding;
   protected bool iAmOverriding;
   protected bool OverrideComponents;
    
    public virtual void Start()
    {
        if((anim = GetComponent<AnimatorEx>()) == null)
        {
            anim = gameObject.AddComponent<AnimatorEx>();
        }

        if(bSupportOverride)
        {
            RequestOverride += OverrideResponse;
            ClearOverrideRequest += ClearOverrideResponse;
        }
    }

    void OnDestroy()
    {
        RequestOverride -= OverrideResponse;
        ClearOverrideRequest -= ClearOverrideResponse;
    }

    private void OverrideResponse(GameObject go)
    {     
        if(go != gameObject) return;

        isOverriding = true;
        iAmOverriding = false;
    }

    private void ClearOverrideResponse(GameObject go)
    {
        if (go != gameObject) return;

        isOverriding = false;
        iAmOverriding = false;
    }

    public bool IsOverridden()
    {
        return isOverriding && !iAmOverriding;
    }

    public bool IsOverridingOtherComponents()
    {
        return isOverriding && iAmOverriding;
    }

    /// <summary>
    /// The broadcast resets iAmOverriding on every listener of this GameObject, this one included,
    /// so the caller sets its own flag afterwards. It then reads as overriding while the others
    /// read as overridden.
    /// </summary>
    public void SetOverriding(bool isItMe)
    {
        if (RequestOverride != null)
        {
            RequestOverride(this.gameObject);
        }
        iAmOverriding = true;
    }

    public void ClearOverride()
    { 
        if (ClearOverrideRequest != null) 
        {
            ClearOverrideRequest(this.gameObject);
        }
    }

    public virtual void SetAnimationVariable(string variable, object value = null)
    {
        anim.SetAnimationVariable(variable, value);
    }
}
