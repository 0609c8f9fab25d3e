/*
 * Base component for a configured action that drives an owner of type T. It holds an animation
 * clip, an id and a stamina cost, and it exposes five settable callbacks that other components
 * invoke. Subclasses supply the state that runs the action. SetOverride puts the clip into the
 * animator slot named by overrideAnim, which subclasses set in their Start.
 */
using UnityEngine;

public abstract class ActionConfig <T> : MonoBehaviour, IEffects
{    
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
    public AnimationClip animClip;
    public int actionId;
    public float staminaCost;
    [HideInInspector]
    public string overrideAnim;
    public virtual void SetOverride(AnimatorEx animator)
    {
        animator.OverrideAnim(overrideAnim, animClip);
    }    
    public abstract State<T> GetActionType();
    /// <summary>
    /// Copies only the clip and the id; stamina cost and the override slot on the copy are left as
    /// they were.
    /// </summary>
    public void CopyAction (ActionConfig<T> copy)
    {
        copy.animClip = animClip;
        copy.actionId = actionId;
    }
    /// <summary>
    /// Returns 0 when no clip is assigned, so GetCoolDown's clip-length fallback gives zero instead
    /// of failing.
    /// </summary>
    public float GetClipLength ()
    {
        if (animClip == null)
        {
            return 0;
        }
        return animClip.length;
    }
}
