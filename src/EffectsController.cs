/*
 * Connects event sources on this object to effect components. Start gathers every IEffects
 * interface on the GameObject and subscribes to its five events, then collects EffectBase
 * components, optionally adding those found on children. Each handler calls Execute only on
 * effects whose effect field matches that event, so one event can fire several effects while
 * effects bound to other events stay idle. The handlers depend on Start having filled the effects
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EffectsController : MonoBehaviour {
    public List<IEffects> actions;
    public List<EffectBase> effects;
    // If child effects are included, every interface call will apply
    
    public bool  bIncludeChildrenEffects;
    public bool  bDebugLogging;
	void Start () 
    {
        actions = gameObject.GetInterfaces<IEffects>().ToList();
        
        actions.ForEach(a =>
            {
                // Every source feeds the same five handlers, so effects fire whichever source
                // raises the event.
                a.OnSelected    += OnSelected;
                a.OnDeselected  += OnDeselected;
                a.OnSuccess     += OnSuccess;
                a.OnFailed      += OnFailed;
                a.OnValue       += OnValue;
            });

        effects = GetComponents<EffectBase>().ToList();

        // GetComponentsInChildren includes this object, whose effects are listed already.
        if (bIncludeChildrenEffects)
        {
            effects.AddRange(GetComponentsInChildren<EffectBase>().Except(effects));
        }
	}

    void OnSelected()
    {
        if (bDebugLogging) { Debug.Log("OnSelected " + name); }
        // Effects run in list order: this object's components first, then the ones from children.
        effects.ForEach(e =>
            {
                if (e.effect == EffectActions.Selected)
                {
                    e.Execute();
                }
            });
    }

    void OnDeselected()
    {
        if (bDebugLogging) { Debug.Log("OnDeselected " + name); }
        effects.ForEach(e =>
            {
                if (e.effect == EffectActions.Deselected)
                {
                    e.Execute();
                }
            });
    }

    void OnSuccess()
    {
        if (bDebugLogging) { Debug.Log("OnSuccess " + name); }
        effects.ForEach(e =>
        {
            if (e.effect == EffectActions.Success)
            {
                e.Execute();
            }
        });
    }

    void OnFailed()
    {
        if (bDebugLogging) { Debug.Log("OnFailed " + name); }
        effects.ForEach(e =>
        {
            if (e.effect == EffectActions.Failed)
            {
                e.Execute();
            }
        });
    }

    void OnValue(float value)
    {
        if (bDebugLogging) { Debug.Log("OnValue " + name); }
        effects.ForEach(e =>
        {
            if (e.effect == EffectActions.Value)
            {
                e.Execute();
            }
        });

    }
}
