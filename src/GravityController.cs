/*
 * Keeps a vertical velocity for the attached Movement: CheckInput starts a jump on Space, adds
 * gravity while airborne, settles the velocity on landing, and returns it.
 */
using UnityEngine;

public class GravityController : MonoBehaviour {
    public Movement movement;
    public float yVel;
    public int jumpId = 2;
    public int fallId = 4;
    public int landId = 6;
    public float weight = 64.000f;
    public float terminalVelocity = 20.000f;

    void Start() {
        movement = GetComponent<Movement>();
    }

    public float CheckInput() {
        if (movement == null) {
            return 0.000f;
        }
        if (Input.GetKeyDown(KeyCode.Space) && !movement.IsOverridden()) {
            movement.PerformAction(jumpId);
            yVel = movement.input.y;
        } else if (!movement.IsGrounded()) {
            // Falling speed grows by weight per second, so with the defaults, falling from rest
            // reaches the -20 cap on the next line after about 0.31 seconds.
            yVel -= weight * Time.deltaTime;
            yVel = Mathf.Clamp(yVel, -terminalVelocity, 9999.000f);
            movement.input.y = yVel;
            movement.PerformAction(fallId);
        } else {
            // Because yVel is reset to -1 below, this landing step does not repeat on later
            // grounded frames.
            if (yVel < -1f) {
                movement.ClearInput(true);
                yVel = -1f;
                movement.input.y = yVel;
                movement.PerformAction(landId);
            }
        }
        return yVel;
    }

}
