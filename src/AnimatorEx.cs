using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class provides a facade for several API's for the Animator, namely 
/// lagacy Animations  and Mecanim Animator controller.
/// We don't use the C#2.0 API ,but there is an accompanying test interface, a form of medium for our option for scriptObject instead
/// of hardcoding animation clips
/// </summary>
public class AnimatorEx : MonoBehaviour
{
    /// <summary>
    /// Works with the Animator on this object or, if there is none, on the first one found among
    /// its children.
    /// </summary>
    Animator animator;
    Dictionary<string, string> overrides = new Dictionary<string, string>();


    void Awake()
    {
        animator = GetComponent<Animator>();
        if(animator == null)
        {
            animator = GetComponentInChildren<Animator>();
        }
    }
    /// <summary>
    /// Override is used to switch animations via overrides. E.G, override run action to half run animation.
    /// This allows us to instantiate an empty controller in the inspector, then override different animation clips
    /// on the same base controller
    /// </summary>
    /// <param name="overrideAnim"></param>
    /// <param name="newAnim"></param>
    public void OverrideAnim(string overrideAnim, AnimationClip newAnim)
    {
        if (newAnim == null) { return; }

        RuntimeAnimatorController ac = animator.runtimeAnimatorController;
        AnimatorOverrideController oldOverride = ac as AnimatorOverrideController;

        if (oldOverride != null)
        {
            if (oldOverride[overrideAnim] == newAnim) { return; }

            // Rebuilding on the base controller stops override controllers from nesting inside
            // each other.
            ac = oldOverride.runtimeAnimatorController;
            oldOverride.runtimeAnimatorController = null;
        }
        AnimatorOverrideController newOverride = new AnimatorOverrideController();

        newOverride.runtimeAnimatorController = ac;
        newOverride[overrideAnim] = newAnim;
        animator.runtimeAnimatorController = newOverride;
        // The old override is destroyed after the animator switches, so it is never in use when
        // destroyed. Destroy does nothing on the first call when there is no old override.
        Destroy(oldOverride);
    }

    /// <summary>
    /// Will work only if a trigger is declared, works with ints or floats setting them, otherwise logs.
    /// </summary>
    /// <param name="variable"></param>
    /// <param name="value"></param>
    public void SetAnimationVariable(string variable, object value = null)
    {
        if (animator == null)
        {
            return;
        }
        if(!animator.isInitialized)
        {
            return;
        }

        // The value is boxed, so the type checks must match exactly; a double or long ends in the
        // error branch.
        if (value == null)
        {
            animator.SetTrigger(variable);
        }

        else if (value is float)
        {
            animator.SetFloat(variable, (float)value);
        }
        else if (value is int)
        {
            animator.SetInteger(variable, (int)value);
        }
        else if (value is bool)
        {
            animator.SetBool(variable, (bool)value);
        }
        else
        {
            Debug.LogError("Type not implemented");
        }
    }

    /// <summary>
    /// Checks only layer 0 and the current state, so a transition still in progress reports the old
    /// state.
    /// </summary>
    public bool IsPlayingAnim(string animName)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(animName);
    }

    /// <summary>
    /// Returns the stored name, recording a new name as mapping to itself.
    /// </summary>
    string GetOverride(string name)
    {
        if ( overrides.ContainsKey(name))
        {
            return overrides[name];
        }
        overrides.Add(name,name);
        return name;
    }

    public void Play(string anim)
    {
        if (animator != null)
        {
            animator.Play(anim);
        }
    }
    
    public void Stop()
    {
        if (animator != null)
        {
            animator.Stop();
        }
    }
}
