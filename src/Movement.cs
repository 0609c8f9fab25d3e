/*
 * Character movement component built on ActionBasedComponent. It runs a movement state machine
 * that starts in Idle, stores the current velocity in input, and applies it through a Rigidbody if
 * one exists or else a CharacterController. Callers drive it with SetInput and PerformAction, and
 * Update skips all work while the component is overridden or disabled.
 */
using UnityEngine;

public class Movement : ActionBasedComponent<Movement>
{
    public Vector3 input;
    public CharacterController controller;
    public Rigidbody rigidbody;
    public AnimationClip idleAnimation;
    public bool canMove = true;
    public float rotationSpeed = 15;
    void OnDisable()
    {
        ChangeState(Idle.Instance);
    }
    public MoveBaseConfig curMove
    {
        // This casts the shared performingAction, so an action selected here that is not a
        // MoveBaseConfig makes the getter throw.
        get{ return (MoveBaseConfig)performingAction; }
        set { performingAction = value; }
    }

    public static void FaceMovementDirection(Vector3 _input, GameObject obj, float rotationSpeed = 15f)
    {
        if (_input.magnitude == 0) { return; } // deal with 0 result OMG

        Vector3 fwdDir = _input.normalized;
        fwdDir.y = 0;
        
        Movement movComp = obj.GetComponent<Movement>();
        RaycastHit hit;
        // Only in Continuous on the ground does the downward ray give fwdDir a y component taken
        // from the ground normal, so the look rotation follows the slope.
        if (movComp != null && movComp.IsGrounded() && movComp.GetCurrentState() == Continuous.Instance 
            && Physics.Raycast(movComp.transform.position, Vector3.down, out hit))
        {
            // got our rotation? 
            fwdDir.y = Vector3.Cross(hit.normal, fwdDir).y;
        }
        
        // Flattening y can leave a zero vector: input (0,5,0) normalizes to (0,1,0) and becomes
        // zero, which LookRotation cannot use.
        if (fwdDir.magnitude == 0)
        { 
            return; // deal with 0 result OMG
        }

        // Slerp turns only part of the way each frame; at rotationSpeed 15 and 60 fps the factor
        // is 0.25.
        obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, Quaternion.LookRotation(fwdDir), Time.deltaTime * rotationSpeed);
    }

    public void Awake()
    {
        base.Awake();
        controller = GetComponent<CharacterController>();
        rigidbody = GetComponent<Rigidbody>();
    }

    public override void Start()
    {
        base.Start();

        FSM.Configure(this, Idle.Instance);

        if (idleAnimation != null)
        {
            anim.OverrideAnim("Idle", idleAnimation);
        }
    }

    public virtual void Update()
    {
        if(IsOverridden() || !enabled)
        {
            return;
        }
        UpdateFSM();
        ApplyMovementToComponent(input * Time.deltaTime);
        // Continuous movement needs fresh input every frame; clearing here stops the character
        // once keys are released, while y keeps jump and fall speed.
        if (GetCurrentState() == Continuous.Instance)
        {
            ClearInput();
        }
    }

    void ApplyMovementToComponent(Vector3 v)
    {
        if (rigidbody != null)
        {
            rigidbody.velocity = input;
        }
        else if (controller != null)
        {
            controller.Move(v);
        }
    }

    public bool IsGrounded()
    {
        return controller == null? false : controller.isGrounded;
    }

    public Vector3 GetInput(bool bIncludeY = false)
    {
        return new Vector3(input.x ,bIncludeY? input.y : 0, input.z);
    }
    public void SetInput(Vector3 newInput, bool bSetY = false)
    {
        // A move flagged bNoInterruption ignores new input until it ends.
        if (curMove != null && curMove.bNoInterruption) { return; }
        
        if (!enabled) { return; }

        // y is kept unless bSetY is passed, so steering never cancels vertical speed from jumps or
        // gravity.
        input = new Vector3(newInput.x , bSetY? newInput.y : input.y, newInput.z);
        FaceMovementDirection(input,gameObject, rotationSpeed);
    }

    public void ClearInput(bool bClearY = false)
    {
        input = new Vector3(0 , bClearY ? 0 : input.y, 0);
    }

    public void PerformAction(int actionId)
    {
        // While an impulse runs, new actions are ignored, so it cannot be cut short.
        if (!FSM.IsCurrentState(Impulse.Instance))
        {
            if (SelectAction(actionId))
            {
                performingAction.SetOverride(anim);
                ChangeState(performingAction.GetActionType());
                input = curMove.ApplyPreMovement(input);
            }
        }
        
    }
}
