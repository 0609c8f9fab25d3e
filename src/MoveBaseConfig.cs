/*
 * Base for movement configs, whose subclasses turn raw input into movement scaled by movementAxis;
 * that axis defaults to all ones.
 */
using UnityEngine;

public abstract class MoveBaseConfig : ActionConfig<Movement>
{    
    public bool bNoInterruption;
    public abstract Vector3 ApplyPreMovement (Vector3 input);  
    public Vector3 movementAxis = Vector3.one;
}
