using System;
using UnityEngine;
using System.Collections;
using InControl;

/// <summary>
/// Reads keyboard or one InControl device and turns it into movement and combat actions, relative
/// to the camera.
/// </summary>
public class PlayerTestController : MonoBehaviour {
    public Combat               combat;
    public Movement             movement;
    public CharacterStats       stats;
    public Action               OnScoreUpdate;
    private Quaternion          screenMovementSpace;
    private Vector3             screenMovementForward;
    private Vector3             screenMovementRight;
    public Transform            mainCam;
    public InputDevice          inputDevice;
    public GameObject           attackRoot;
    public float                nextFire;
    public int                  deviceID;
    // set the id's accordingly to your animator states
    public int                  walkId      = 1;
    public int                  jumpId      = 2;
    public int                  runId       = 3;
    public int                  falling     = 4;
    public int                  dashId      = 5;
    public int                  sneakId     = 6;
    public int                  swimId      = 7;

    // constant force to apply on controller
    [Range(1, 100)] public float    acceleration  = 10.0f;
    [Range(1, 100)] public float    deceleration  = 10.0f;
    /// <summary>
    /// Gravity in units per second squared, subtracted from input.y each airborne frame.
    /// </summary>
    public float weight       = 64.0f;
    /// <summary>
    /// The limit on downward speed, e.g. at 64 and 20 a fall reaches it in about 0.31 s.
    /// </summary>
    public float terminalVelocity = 20; // check how fast should fall

    [HideInInspector] public bool canShoot = true;
    /// <summary>
    /// The minimum seconds between shots checked in FireWeapon.
    /// </summary>
    public float    ShotTimer     = 0.01f;

    private void UpdateScore()
    {
        if (OnScoreUpdate != null) { OnScoreUpdate(); }
    }

    void Start () 
    {
        combat = GetComponent<Combat>();
        movement = GetComponent<Movement>();
        stats = GetComponent<CharacterStats>();

        // Throws if no object is tagged MainCamera.
        mainCam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        inputDevice = GetInitialDevice;

        // -1 marks the keyboard player; any other id with no device gets no movement or attack
        // input.
        if (inputDevice == null)
        {
            deviceID = -1;
        }
	}

    void Update()
    {
        // While an action has taken over movement, player input is ignored completely.
        if(!movement.IsOverridden())
        {
            MoveInputs();
            AttackInputs();
        }
    }

    void MoveInputs()
    {
        if (movement == null || stats == null) { return; }

        MovementInputs();
    }
    void MovementInputs()
    {
        if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl))
        {
            movement.PerformAction(dashId);
        }
        // Space both jumps and fires in AttackInputs, so one press does both.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            movement.PerformAction(jumpId);
        }
        else if (!movement.IsGrounded())
        {
            movement.input.y -= weight * Time.deltaTime;
            // Only the fall speed is clamped; 9999 leaves upward speed effectively unbounded.
            movement.input.y = Mathf.Clamp(movement.input.y, -terminalVelocity, 9999);
            movement.PerformAction(falling);
        }
        else
        {
            // Crouch
            if (movement.input.y < -1)
            {
                // Remove all input, force y to move down
                movement.ClearInput(true);
                // A small constant downward push keeps the CharacterController reporting grounded.
                movement.input.y = -1;
                // Play crouch animation
                movement.PerformAction(sneakId);
            }
        }

        Vector3 keyboardInput = new Vector3();
        if (inputDevice == null)
        {
            if (deviceID == -1)
            {
                keyboardInput = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
            }
            
        }
        else
        {
            keyboardInput = new Vector3(inputDevice.Direction.X, 0, inputDevice.Direction.Y);
        }
        // With no stick or key input, SetInput is skipped and Movement then clears the old input.
        if (keyboardInput.magnitude == 0) { return; }

        keyboardInput.Normalize();
        // Only the camera yaw is used, so the camera's pitch never tilts the movement.
        screenMovementSpace = Quaternion.Euler(0, mainCam.eulerAngles.y, 0); 
        screenMovementForward = screenMovementSpace * Vector3.forward * keyboardInput.z;
        screenMovementRight = screenMovementSpace * Vector3.right * keyboardInput.x;
        if (keyboardInput.magnitude != 0) // in movement keys
        {
            // SetInput keeps y, so steering in the air leaves gravity alone.
            movement.SetInput((screenMovementForward + screenMovementRight) * stats.movementSpeed);
            // Play run animation    
            int moveId = walkId;
            if (Input.GetKey(KeyCode.LeftShift)) { moveId = runId; }
            movement.PerformAction(moveId);
        }
    }

    void AttackInputs () 
    {
        if (combat == null) { return; }

        if (inputDevice == null)
        {
            if (deviceID == -1)
            {
                // GetKey makes held keys fire continuously; FireWeapon's timer sets the rate.
                if( Input.GetKey   (KeyCode.Keypad1) 
                 || Input.GetKey   (KeyCode.Space) 
                 || Input.GetKeyDown(KeyCode.Alpha1))
                {
                    if (canShoot)
                    {
                        RotateAttack(transform.forward);
                        StartCoroutine(DelayedShoot());
                    }
                }
            }
        }
        else if (inputDevice.Action1 
              || inputDevice.Action2 
              || inputDevice.Action3 
              || inputDevice.Action4
              || inputDevice.RightTrigger
              || inputDevice.RightStick.Value       != Vector2.zero)
        {
            if (canShoot)
            {
                RotateAttack(transform.forward);
                StartCoroutine(DelayedShoot());
            }
        }
        
        // The right stick aims the attack every frame; a centred stick gives a zero vector, so
        // LookAt targets the character's own position.
        if (inputDevice != null)
        {
            Vector3 rightInput = new Vector3(inputDevice.RightStick.Value.x, 0, inputDevice.RightStick.Value.y);
            RotateAttack(rightInput.normalized);
        }
    }

    /// <summary>
    /// A zero wait pushes firing to the next frame, after this frame's rotation of the attack root.
    /// </summary>
    public IEnumerator DelayedShoot()
    {
        yield return new WaitForSeconds(0f);
        FireWeapon();
    }

    /// <summary>
    /// The original fire weapon method. 
    /// </summary>
    void FireWeapon()
    {
        // the difference between our current time and the last time we fired is greater than the rate of fire, then go ahead and fire
        if (Time.time > nextFire)
        {
            //the next fire cycle is equal to our current time + the fire rate / i.e. 1 sec/10 = fire every .1 seconds
            nextFire = Time.time + ShotTimer;
            combat.PerformAction(1);
        }
    }

    /// <summary>
    /// The concept to handle multiple number of input devices and map them to player, because going to host local multiplayers. I had to improvise this solution
    /// which is flawed. Left as is, because customizing to three players or more is not the purpose of this excercise.
    /// Figure 1: This is my first attempt for supporting multiple numbers of players, but very messy with no room for optimizations
    /// as well is very static. Another track which i decided to test was the Input Manager approach , which surprisingly makes much more sense, because the agents(players)
    /// are (de)-attached based on the Input profiles available. 
    /// </summary>
    InputDevice GetInitialDevice
    {
        get
        {
            try
            {
                // Catches the out-of-range index, including -1, and returns null so that player
                // falls back to keyboard or no input.
                return InputManager.Devices[deviceID];
            }
            catch
            {
                return null;
            }
        }
    }

    InputDevice mInputDevice
    {
        get
        {
            return ControllerAssignment.playerDevices[deviceID];
        }
    }

    void RotateAttack(Vector3 v)
    {
        if(attackRoot == null)
        {
            print("can't twin sticks when you ain't got the attack root configured. MANNNN");
            return;
        }
        // Aims at a point one unit from the character along v, so only the direction of v matters.
        attackRoot.transform.LookAt(transform.position + v.normalized);
    }
}
