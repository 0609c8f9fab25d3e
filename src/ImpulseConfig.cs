/*
 * Movement action for a burst, using the Impulse state. ApplyPreMovement fires OnSelected and
 * stamps the start time. It then returns movementAxis turned into world space along the object's
 * right, up and forward axes.
 */
using UnityEngine;

public class ImpulseConfig : MoveBaseConfig 
{
    [Header ("This specifies length to do state. Added to animation length")]
    public float duration;
    float durationTimeStamp;
    public bool bAddForceForDuration;
	// Use this for initialization
    public ImpulseConfig()
    {

    }
    public override State<Movement> GetActionType()
    {
        return Impulse.Instance;
    }
    public void Start () 
    {
        overrideAnim = "Impulse";
	}	    
    public override Vector3 ApplyPreMovement (Vector3 input)
    {
        if (OnSelected != null) 
            OnSelected();
        durationTimeStamp = Time.realtimeSinceStartup;
        return CalculateMovement();
    }
    public Vector3 CalculateMovement ()
    {
        return transform.right * movementAxis.x + transform.up * movementAxis.y + transform.forward *   movementAxis.z;
    }
    /// <summary>
    /// For example, with duration 0.2 and a 0.5 s clip, this turns true 0.7 s after
    /// ApplyPreMovement. It needs animClip to be assigned.
    /// </summary>
    public bool DurationExpired ()
    {
        return Time.realtimeSinceStartup - durationTimeStamp > duration + animClip.length;
    }
}
