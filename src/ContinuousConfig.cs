/*
 * Movement action for steady motion, using the Continuous state and animator slot.
 * ApplyPreMovement fires OnSelected and scales the horizontal input by movementAxis, while
 * vertical input passes through unchanged. For example, input (1, 0.5, 1) with axis (1, 1, 0)
 * gives (1, 0.5, 0).
 */
using UnityEngine;

public class ContinuousConfig : MoveBaseConfig 
{
    public bool bForceGravity;
	// Use this for initialization
    public ContinuousConfig()
    {

    }
    public override State<Movement> GetActionType()
    {
        return Continuous.Instance;
    }
    public void Start () 
    {
        overrideAnim = "Continuous";
	}	    
    public override Vector3 ApplyPreMovement (Vector3 input)
    {
        if (OnSelected != null) 
            OnSelected();
        Vector3 movement = Vector3.zero;
        movement.x = movementAxis.x * input.x;
        movement.y = input.y;
        movement.z = movementAxis.z * input.z;
        return movement;
    }
}
