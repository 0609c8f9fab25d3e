/*
 * Base for trigger boxes, holding a registry of objects already struck and the five effect
 * callbacks. Subclasses record hits through AddHitObj, which does nothing when bUseHitRegistry is
 * off, so boxes relying on the registry can strike the same object again. Disabling the component
 * empties the registry, so each activation starts fresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxBase : MonoBehaviour, IEffects
{
    public List<GameObject> hitRegistry = new List<GameObject>();
    public bool bUseHitRegistry = true;
    #region interface methods
    System.Action _OnSuccess;
    System.Action _OnFailed;
    System.Action _OnSelected;
    System.Action _OnDeselected;
    System.Action<float> _OnValue;
    
    public System.Action OnSuccess
    {
        get { return _OnSuccess; }
        set { _OnSuccess = value; }
    }
    public System.Action OnFailed
    {
        get { return _OnFailed; }
        set { _OnFailed = value; }
    }
    public System.Action OnSelected
    {
        get { return _OnSelected; }
        set { _OnSelected = value; }
    }
    public System.Action OnDeselected
    {
        get { return _OnDeselected; }
        set { _OnDeselected = value; }
    }
    public System.Action<float> OnValue
    {
        get { return _OnValue; }
        set { _OnValue = value; }
    }
    #endregion

    protected void AddHitObj (GameObject target)
    {
        if (bUseHitRegistry)
        {
            hitRegistry.Add (target);
        }
    }
    void OnDisable ()
    {
        hitRegistry.Clear ();
    }
}
