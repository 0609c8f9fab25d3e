/*
 * Base for effects fired on a matching EffectActions event, with a shared throttle: subclasses
 * check IsTimeOk before acting and call SetTimeStamp afterwards.
 */
using UnityEngine;

public abstract class EffectBase : MonoBehaviour {
    public EffectActions effect;

    [Header("Control the effect speed")]
    public float pauseBetweenExecution =0;
    private float timeStamp;

    public abstract void Execute();
    
    protected void SetTimeStamp()
    {
        timeStamp = Time.realtimeSinceStartup;
    }

    protected bool IsTimeOk()
    {
        // A zero pause or a stamp that was never set lets every call through.
        if (pauseBetweenExecution != 0 && timeStamp != 0)
        {
            if (Time.realtimeSinceStartup - timeStamp < pauseBetweenExecution) { return false; }
        }
        return true;
    }

}
